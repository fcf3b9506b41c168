/*
 * Plain two-way choice, with Loss coded 0 and Credit coded 1.
 */
namespace Prideno.Source.Data.Table
{
    public enum HotWaterLossCredit
    {
        Loss = 0,
        Credit = 1
    }
}
