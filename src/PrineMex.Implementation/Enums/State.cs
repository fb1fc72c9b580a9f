/*
 * Nine states with explicit values 1 to 9, so reordering members keeps stored numbers.
 */
namespace PrineMex.Enums
{
    public enum State
    {
        Active = 1,
        NonActive = 2,
        Sold = 3,
        Stolen = 4,
        Broken = 5,
        DontShow = 6,
        Spare = 7,
        InRepair = 8,
        Stock = 9
    }
}
