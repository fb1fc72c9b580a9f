/*
 * Maps a registry root name to a RegHive value, ignoring case; unrecognised names and null both
 * yield the enum's default value.
 */
using PrineMex.Domain.Enums;

namespace PrineMex.BL.Helper
{
    public class Regconvertor
    {
        public Regconvertor()
        {
        }

        public static RegHive ConvertRoot(string rootValue)

        {
            RegHive currentRoot = default(RegHive);
            // The ?. operator turns null into a null switch value, which matches no case. For
            // example, "localMachine" upper-cases to "LOCALMACHINE" and returns
            // RegHive.LocalMachine.
            switch (rootValue?.ToUpperInvariant())
            {
                case "CURRENTUSER":
                    currentRoot = RegHive.CurrentUser;
                    break;
                case "LOCALMACHINE":
                    currentRoot = RegHive.LocalMachine;
                    break;
                case "CLASSESROOT":
                    currentRoot = RegHive.ClassesRoot;
                    break;
                case "USERS":
                    currentRoot = RegHive.Users;
                    break;
                case "CURRENTCONFIG":
                    currentRoot = RegHive.CurrentConfig;
                    break;
            }

            // Any unmatched input returns default(RegHive) rather than throwing.
            return currentRoot;
        }
    }
}
