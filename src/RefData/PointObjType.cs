// RefData enum: what the object a guide step names is, and which event ends the step.
namespace RefData
{
    public enum PointObjType
    {
        None,
        TakeRawMat,
        UnlockBBQ,
        TakeRawMatInBBQ,
        TakeFoodOutBBQ,
        UnlockFirstTable,
        TakeFoodInTable,
        WaitCustomerEat,
        CollectMoney,
    }
}
