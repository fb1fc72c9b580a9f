namespace LS.Enums
{
    /// <summary>
    /// Icons (under images/) of the kinds of user data.
    /// </summary>
    public static class UserDataTypeMethods
    {
        public static string GetIcon(AdUserDataType type)
        {
            switch (type)
            {
                case AdUserDataType.General:
                    return "user.png";
                case AdUserDataType.Address:
                    return "homepage.gif";
                case AdUserDataType.Phones:
                    return "tel2.gif";
                case AdUserDataType.Organization:
                    return "users.png";
                case AdUserDataType.Audit:
                    return "lock.png";
                case AdUserDataType.ExtensionAttributes:
                    return "user_edit_info.gif";
                case AdUserDataType.Office365Data:
                case AdUserDataType.Office365:
                    return "office365_16.png";
                case AdUserDataType.Exchange:
                    return "exchange16.png";
                case AdUserDataType.HelpdeskProfile:
                    return "user_comment.png";
                case AdUserDataType.OperatingSystems:
                    return "os.png";
                case AdUserDataType.InstalledSoftware:
                case AdUserDataType.AssetSoftware:
                    return "software.png";
                case AdUserDataType.Memory:
                    return "memory.png";
                case AdUserDataType.Hardware:
                    return "hardware.png";
                case AdUserDataType.Disks:
                    return "diskpartition.png";
                default:
                    return "user.png";
            }
        }
    }
}
