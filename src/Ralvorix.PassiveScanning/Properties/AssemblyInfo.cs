using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Ralvorix.PassiveScanning.Tests")]
