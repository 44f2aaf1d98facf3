/*
 * Single-method visitor contract whose Visit accepts any element as an untyped object.
 */
namespace Autodesk.Inventor.RFATranslator.Translate.Component
{
  public interface IVisitor
  {
    void Visit(object element);
  }
}
