namespace NorvoLix
{
    /// <summary>
    /// A report writer or reader driven by DeviceInfo: Serialize writes the report (or opens a log
    /// for AddItem), Close ends it, and Reload with GetNextItem reads a saved one back.
    /// </summary>
    public interface IReportBuilder
    {
        void AddItem(ref MeasurementItem item);
        MeasurementItem GetNextItem();
        void Serialize();
        void Close(bool serializeOnClose = false);
        bool Reload(ref uint parameter, ref string customer, ref string serialNumber, ref string unit);
    }
}
