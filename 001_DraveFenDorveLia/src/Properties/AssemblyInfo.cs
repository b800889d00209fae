using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("DraveFen.Tests")]
