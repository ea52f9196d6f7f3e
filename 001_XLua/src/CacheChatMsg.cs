/*
 * Holds one chat message: its channel, sender, a timestamp as a double, and a payload of any
 * object type.
 */
using System;

public class CacheChatMsg
{
    public string channel;
    public string sender;
    public Object msg;
    public double timestamp;

    public CacheChatMsg(string channel, string sender, Object msg, double timestamp)
    {
        this.channel = channel;
        this.sender = sender;
        this.msg = msg;
        this.timestamp = timestamp;
    }
}
