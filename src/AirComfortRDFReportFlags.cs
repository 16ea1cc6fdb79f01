namespace NorvoLix
{
    /// <summary>
    /// The situation bits of a measurement log, as LongTermMonitoringFrm builds its mask.
    /// </summary>
    public enum AirComfortRDFReportFlags : uint
    {
        SituationF = 1,
        SituationT = 2,
        SituationS = 4
    }
}
