/*
 * Contract for entities that can be attached to a document and a parent.
 */
namespace Sytavio.XYMLibrary.Collections
{
    public interface IXYMDocumentDescendant
    {
        void SetOwnerDocument(XYMDocument document);

        void SetParentEntity(IXYMDocumentDescendant parentEntity);
    }
}
