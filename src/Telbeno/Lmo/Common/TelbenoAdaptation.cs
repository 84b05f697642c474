namespace Telbeno.Lmo.Common
{
    /// <summary>
    /// The market adaptation the add-in runs as. DigitalTax carries its product id.
    /// </summary>
    public enum TelbenoAdaptation
    {
        Canada,
        CRC,
        ZalsaRen,
        ZalsaRenUK,
        RenveNia,
        Dalradex,
        DigitalTax = 1000213
    }
}
