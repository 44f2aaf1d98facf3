/*
 * Callbacks for overall and per-task begin and end; the end calls carry an abort flag.
 */
namespace Autodesk.Inventor.RFATranslator.Translate.Exchange
{
    public interface IRFAProgressObserver
    {
        void OnBegin(int totalStepCount);
        void OnEnd(bool abort);
        void OnTaskBegin(int taskId);
        void OnTaskEnd(bool abort);
    }
}
