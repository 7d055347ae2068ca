using UnityEngine;

public interface IFillRawMatFoodFacility : IFoodFacility
{
    int needFillCount { get; }

    bool IsValid();

    Vector3 GetFillRawMatPoint();

    void Fill(GameItem item);
}
