/*
 * Declares two three-valued enums, State and ErrorLevel, each numbered from zero.
 */
namespace ElriVik.TimeTagger
{
    public enum State
    {
        /// <summary>
        /// Zero, so an unassigned State field defaults to UNKNOWN.
        /// </summary>
        UNKNOWN = 0,
        HIGH = 1,
        LOW = 2
    }

    public enum ErrorLevel
    {
        /// <summary>
        /// Zero, so default(ErrorLevel) is ERROR_LOG.
        /// </summary>
        ERROR_LOG = 0,
        WARNING_LOG = 1,
        INFO_LOG = 2
    }
}
