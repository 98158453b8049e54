/*
 * Pairs an SDK event type with its data; the type-only constructor leaves evtData null, so readers
 * must allow for that.
 */
using System;

public class SDKTypeEvent : EventArgs
{
    public SDKEventType evtType;

    public SDKTypeData evtData;

    public SDKTypeEvent(SDKEventType _in_type, SDKTypeData _in_data)
    {
        evtType = _in_type;
        evtData = _in_data;
    }

    public SDKTypeEvent(SDKEventType _in_type)
    {
        evtType = _in_type;
        evtData = null;
    }
}
