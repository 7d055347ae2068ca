/*
 * Serializable shapes that list, per instance id, the food ids it unlocks.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

[Serializable]
public class MapInfoStruct {
    public List<MapFoodFacilityInfoStruct> unlockTriggers;
}
[Serializable]
public class MapFoodFacilityInfoStruct {
    public int instanceId;
    public int[] unlockFoodIds; 
}
