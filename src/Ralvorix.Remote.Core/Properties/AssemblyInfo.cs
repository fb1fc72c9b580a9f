using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Ralvorix.Remote.Core.Tests")]
