namespace PrineMex.BL
{
    /// <summary>
    /// SQL of the software list (tblSoftwareUni) that the SCCM scan looks software up in and adds it to, with its
    /// parameter names (the OS type of Windows software is 1, as the Mac and Linux scans use 2 and 3).
    /// </summary>
    internal static class DatabaseObjects
    {
        public static class Tables
        {
            /// <summary>Finds the software by name and publisher.</summary>
            public const string SOFTWARE_UNI = "select softid from tblsoftwareuni where softwarename = @softwareName and softwarepublisher = @softwarePublisher";
        }

        public static class Columns
        {
            /// <summary>Adds the software by name and publisher.</summary>
            public const string SOFTWARE_UNI_ID = "insert into tblsoftwareuni (softwarename,softwarepublisher,approved,ostype) values (@softwareName, @softwarePublisher, 0, 1)";

            public const string PUBLISHER = "@softwarePublisher";
        }

        public static class Params
        {
            public const string NAME = "@softwareName";
        }
    }
}
