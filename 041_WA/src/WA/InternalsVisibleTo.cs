using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("WA.Tests")]
