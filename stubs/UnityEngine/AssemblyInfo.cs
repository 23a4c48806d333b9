// Engine stand-in: lets the player host read what the engine keeps to itself.
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("UnityPlayer")]
