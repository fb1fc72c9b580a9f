namespace PrineMex.Domain.Enums
{
    /// <summary>
    /// A registry root, with the value StdRegProv takes for it.
    /// </summary>
    public enum RegHive : uint
    {
        ClassesRoot = 0x80000000,
        CurrentUser = 0x80000001,
        LocalMachine = 0x80000002,
        Users = 0x80000003,
        CurrentConfig = 0x80000005,
        HKLM = LocalMachine,
        HKEY_LOCAL_MACHINE = LocalMachine,
        HKEY_USERS = Users,
    }
}
