/*
 * Names the actions a request can ask for, and CONFIG is an alias that shares Config's value.
 */
namespace PrineMex.BL.Echo.Enums
{
  public enum RequestAction
  {
    NoAction,
    Hello,
    InvalidAction,
    AssetStatus,
    ScanData,
    Update,
    Config,
    FetchData,
    GeneralConfig,
    GroupConfig,
    // The LsAgent listener's actions.
    Unknown,
    NotAction,
    STATUS,
    AUTHORISE,
    INSTALLER,
    SCAN,
    NONE,
    RESET,
    CONFIG = Config,
  }
}
