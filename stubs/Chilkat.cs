// Stand-in for the Chilkat library, which is not served here. The sources only alias
// EmailBundle in a using and call none of its members, so it is empty.
namespace Chilkat
{
    public class EmailBundle
    {
    }
}
