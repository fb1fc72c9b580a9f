/*
 * Maps event IDs to how a log entry is handled: whether it carries source and destination IDs,
 * whether the scanned ID is cleared, and which LogAction applies. Any ID not listed gives false or
 * LogAction.NONE.
 */
using PrineMex.Domain;
using PrineMex.Domain.Enums;

namespace PrineMex.BL
{
    public class LogHelper
    {
        public bool HandleSourceDestinationId(int eventId)
        {
            switch (eventId)
            {
                case 1641:
                case 20413:
                case 22052:
                    return true;
            }
            return false;
        }

        public bool ClearScannedId(int eventId)
        {
#pragma warning disable S1067 // Expressions should not be too complex
            // 1641 is the only ID that clears the scanned ID. It also handles source and
            // destination IDs and maps to DELETE.
            switch (eventId)
            {
                case 1641:
                    return true;
            }
#pragma warning restore S1067 // Expressions should not be too complex
            return false;
        }

        public LogAction GetLogAction(int eventId)
        {
            switch (eventId)
            {
                case 605:
                case 610:
                case 13002:
                    return LogAction.INSERT;
                case 1159:
                    return LogAction.UPDATE;
                case 1641:
                    return LogAction.DELETE;
                case 20413:
                    return LogAction.DELETE;
                // 22052 handles source and destination IDs but still maps to NONE, the same result
                // as an unknown ID.
                case 22052:
                    return LogAction.NONE;
                default:
                    return LogAction.NONE;
            }
        }


    }
}
