using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("PrineMex.Implementation.Tests")]
