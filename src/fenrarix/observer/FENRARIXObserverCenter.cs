/*
 * Declares a callback type that receives a subject and a property name, a static dictionary from
 * int keys to IDGTSubject, and static addObserver and notifyObserver entry points that take those
 * same arguments.
 */
using System.Collections.Generic;

using ZalsaVia.Patterns;

namespace fenrarix.observer
{
    /// <summary>
    /// Observer Center System For Implement Event Observer Pattern
    /// </summary>
    public sealed class FENRARIXObserverCenter
    {
        public delegate void RecvCallback(IDGTSubject subject, string property);

        static Dictionary<int, IDGTSubject>m_dictSubject_Property_Callback = new Dictionary<int, IDGTSubject>();

        public static void addObserver(IDGTSubject subject, string property, RecvCallback callback)
        {

        }

        public static void notifyObserver(IDGTSubject subject, string property)
        {

        }
    }
}
