/*
 * Lets an object list the numbered messages it wants, then receive each one with any arguments.
 */
using System.Collections.Generic;

public interface IObserver
{
    void OnRegister();
    void OnRemove();
    List<uint> NotificationRegister();
    void NotificationHandle(uint msgID, params object[] content);
}
