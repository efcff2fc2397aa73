namespace BMS.Utils
{
    // The files use none of its values, so it has none.
    public enum MovementTransactionType
    {
    }
}
