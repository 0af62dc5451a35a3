/// <summary>
/// Relays each registered trigger's hit event through this one event; registering a trigger twice
/// relays its hits twice.
/// </summary>
public class TutorialTriggerManager : Singleton<TutorialTriggerManager>
{
    public event System.Action<TutorialTrigger> TutorialTriggerWasHitByPlayerEvent;

    public void RegisterTrigger(TutorialTrigger newTrigger)
        => newTrigger.TutorialTriggerWasHitByPlayerEvent += (TutorialTrigger trigger) => TutorialTriggerWasHitByPlayerEvent?.Invoke(trigger);
}
