// A plain stand-in for the NerdFlurry analytics plug-in: there is no analytics service here, so
// each call prints one line naming itself and its values, and nothing is sent anywhere.
using System;

public class NerdFlurry
{
    public void StartSession(string apiKey)
    {
        Console.WriteLine("NerdFlurry.StartSession " + apiKey);
    }

    public void LogEvent(string eventName, bool timed)
    {
        Console.WriteLine("NerdFlurry.LogEvent " + eventName + " timed=" + timed);
    }

    public void EndTimedEvent(string eventName)
    {
        Console.WriteLine("NerdFlurry.EndTimedEvent " + eventName);
    }

    public void EndSession()
    {
        Console.WriteLine("NerdFlurry.EndSession");
    }
}
