using System.Reflection;
using Xunit;

namespace PrineMex.BL.Tests
{
    /// <summary>
    /// How the SCCM scan reads a Linux package name into name, release and architecture.
    /// </summary>
    public sealed class SccmScanningTests
    {
        [Fact]
        public void ALinuxPackageKeepsItsReleaseApartFromADottedVersion_AndANameWithoutTheVersionStaysWhole()
        {
            object package = ReadOsSoftware("pkg 1.2 el7.x86_64", "1.2");
            Assert.Equal("pkg", Property(package, "Name"));
            Assert.Equal("el7", Property(package, "Release"));
            Assert.Equal("x86_64", Property(package, "Architecture"));

            Assert.Equal("bash-4.2.46-34.el7.x86_64", Property(ReadOsSoftware("bash-4.2.46-34.el7.x86_64", "4.2.46"), "Name"));
        }

        private static object ReadOsSoftware(string name, string version)
        {
            MethodInfo read = typeof(SccmScanningManager).GetMethod("ReadOsSoftware", BindingFlags.NonPublic | BindingFlags.Static);
            try
            {
                return read.Invoke(null, new object[] { name, version });
            }
            catch (TargetInvocationException e)
            {
                throw e.InnerException;
            }
        }

        private static object Property(object item, string name)
        {
            return item.GetType().GetProperty(name).GetValue(item);
        }
    }
}
