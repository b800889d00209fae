#region Using directives

using System;
using System.Reflection;
using System.Runtime.CompilerServices;

#endregion

// Version information for an assembly consists of the following four values:
//
//      Major Version
//      Minor Version 
//      Build Number
//      Revision

[assembly: AssemblyVersion( "3.2.8.1" )]
[assembly: InternalsVisibleTo("DraveFen.Tests")]
[assembly: InternalsVisibleTo("DraveFenDorveLia")]
[assembly: InternalsVisibleTo("DraveFenSDKImportExport")]
