using System.Collections.Generic;

// Numbered messages; content is listed beside each id that carries any.
public enum MsgIDDefine : uint
{
    TestUI = 1,
    FightPropTimer = 7,     // (EPlayerIndex player, float seconds): a prop effect runs on that player
    HintUI = 9,             // (string text)
    FightPlayerFreeze = 16, // (EPlayerIndex player, bool frozen)
    FightScoreChange = 17,  // the score of either player changed
}

// Hands each message to every observer whose NotificationRegister lists its id.
public class MessageCenter : Singleton<MessageCenter>
{
    private List<IObserver> _observers = new List<IObserver>();

    public void Initialize()
    {
        _observers.Clear();
    }

    public void AddObserver(IObserver observer)
    {
        if (!_observers.Contains(observer))
        {
            _observers.Add(observer);
            observer.OnRegister();
        }
    }

    public void RemoveObserver(IObserver observer)
    {
        if (_observers.Remove(observer))
        {
            observer.OnRemove();
        }
    }

    public void SendNotification(uint id, params object[] content)
    {
        // A copy, so a handler may open or close screens.
        foreach (var observer in _observers.ToArray())
        {
            var ids = observer.NotificationRegister();
            if (ids != null && ids.Contains(id))
            {
                observer.NotificationHandle(id, content);
            }
        }
    }
}
