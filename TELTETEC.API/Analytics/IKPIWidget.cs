/*
 * Defines a KPI widget: a numeric value with a trend state returned alongside it, a text label and
 * formatted display text.
 */
namespace TELTETEC.API.Analytics
{
    public enum KPITrendIndicator
    {
        MissingData,
        Positive, 
        Negative,
        Neutral
    }

    public interface IKPIWidget
    {
        double GetKPIValue(out KPITrendIndicator trend);

        bool ShowTrendIcon { get; }

        string KPITextLabel { get; }
        string GetFormattedDisplayValue();
    }
}
