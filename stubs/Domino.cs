// Stand-in for the Lotus Domino interop, which is not served here. The sources only alias the
// namespace in a using, so it is empty.
namespace Domino
{
}
