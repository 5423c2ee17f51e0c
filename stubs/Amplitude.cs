// Stand-in for the Amplitude analytics client: it records the user id and logs its calls
// when logging is on; nothing is sent anywhere.
using UnityEngine;

public class Amplitude
{
    static Amplitude instance;

    public bool logging;
    public string userId;

    public static Amplitude Instance
    {
        get
        {
            if (instance == null) instance = new Amplitude();
            return instance;
        }
    }

    public void init(string apiKey)
    {
        Log("init");
    }

    public void setUserId(string id)
    {
        userId = id;
        Log("user id " + id);
    }

    void Log(string message)
    {
        if (logging) Debug.Log("Amplitude: " + message);
    }
}
