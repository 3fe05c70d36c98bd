/*
 * Lists the kinds of failure a deserialization can report, from malformed XML through version and
 * upgrade problems to checks on single values and on table shape.
 */
namespace Persistent.Drivers.Parameters
{
    /// <summary>
    /// Kind of a deserialization error.
    /// </summary>
    public enum DeserializationErrorType
    {
        InvalidXml,
        InvalidParameterVersion,
        UnableToUpgradeParametersToCurrentVersion,
        ParameterNotFound,
        ParameterOutOfBound,
        InvalidNumericalStringValue,
        InvalidStringValue,
        InvalidEnumValue,
        InvalidTable,
        InvalidTableColumnCount,
        InvalidTableColumnCellCount,
    }
}
