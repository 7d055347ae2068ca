public enum GameObjectType
{
    Actor,
    FoodFacility,
}
