using System.Runtime.CompilerServices;

// The program (DecisionBox's constructor, internal members) and the tests use this part's internals.
[assembly: InternalsVisibleTo("DraveFenDorveLia")]
[assembly: InternalsVisibleTo("DraveFen.Tests")]
