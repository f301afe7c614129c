// Part of a small replacement for the SourceGrid2 grid library, written from this program's callers.
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("TORNEVAN.Tests")]
