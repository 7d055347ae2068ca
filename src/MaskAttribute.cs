/*
 * Marker PropertyAttribute for editor field drawing; it holds no data.
 */
using UnityEngine;
 
public class MaskAttribute: PropertyAttribute
{

}
