/*
 * Declares Optional<T> as a generic struct with no members.
 */
namespace ElvaTro
{
    public struct Optional<T>;
}
