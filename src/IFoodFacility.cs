using UnityEngine;

public interface IFoodFacility : IFacility
{
    int buildInstanceId { get; }

    int genFoodId { get; }

    int productedFoodCount { get; }

    int[] foodsOfProducible { get; }

    bool TryTakeOutFood(out GameItem item);

    Vector3 GetTakeFoodPoint();
}
