// Stand-in for the game server: the empty UnityEngine namespace that src/ByteUtil.cs names in a using line.
namespace UnityEngine
{
}
