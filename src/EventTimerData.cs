/*
 * Event payload carrying one time value, which defaults to the moment of creation unless
 * overwritten.
 */
using System;

public class EventTimerData : EventArgs
{
    public DateTime m_Time = DateTime.Now;
}
