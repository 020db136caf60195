// Stand-in for the bit helper of the Melvitia.Utils library, which is not part of this repository.
// Only the member that the web sensor verifiers call.
namespace Melvitia.Utils.ConvertUtils
{
    public static class Numerics
    {
        /// <summary>
        /// Returns the value with the given bit set (on) or cleared.
        /// </summary>
        public static int SetBit(int value, int bit, bool on)
        {
            return on ? value | (1 << bit) : value & ~(1 << bit);
        }
    }
}
