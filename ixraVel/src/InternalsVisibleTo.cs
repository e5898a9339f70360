// Lets the test project reach the internal classes (clFunctionsGen, clFunctionDisegna).
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("ixraVel.Tests")]
