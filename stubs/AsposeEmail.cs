// Stand-in for the Aspose.Email library, which needs a paid licence key and cannot be had here.
// The sources only name these namespaces and types in their usings and call none of their
// members, so they are empty.
namespace Aspose.Email.Mapi
{
}

namespace Aspose.Email.Outlook.Pst
{
}

namespace Aspose.Email.Outlook
{
    public class MessageImporter
    {
        public class OutlookMessageFormat
        {
        }
    }

    public class DistributionList
    {
    }

    public class MapiMessage
    {
    }
}
