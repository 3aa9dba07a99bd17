/*
 * Callback signature that reports a named step as started or finished.
 */
namespace AxUnit.Runner.Core.Runner
{
  public delegate void OnStatusUpdateHandler(string step, StepState state);
  
  public enum StepState
  {
    started,
    finshed
  }
}
