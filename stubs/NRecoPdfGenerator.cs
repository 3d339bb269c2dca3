// Stand-in for the NReco.PdfGenerator library, which is not served here. The sources only name
// the namespace in a using, so it is empty.
namespace NReco.PdfGenerator
{
}
