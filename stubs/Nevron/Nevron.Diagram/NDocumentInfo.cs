// Stand-in for Nevron's document information.
namespace Nevron.Diagram
{
    public class NDocumentInfo
    {
        public string Title { get; set; }
    }
}
