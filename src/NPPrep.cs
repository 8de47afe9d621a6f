/*
 * Starts the Sony NP toolkit when the object wakes and sends the toolkit's log, system and network
 * events to prefixed debug logs. It keeps a static connectivity flag up to date from those events.
 * Once the toolkit reports that it is initialized, it starts PSN sign-in through PSUser and asks
 * for trophy info. Update pumps the toolkit once per frame.
 */
using UnityEngine;
using ConsoleUtils;

public class NPPrep: MonoBehaviour
{
    /// <summary>
    /// Written by connection-up, connection-down, net-info and net-info-error events; whichever
    /// event comes last decides the value.
    /// </summary>
    private static bool isConnected;
    public static bool IsConnected
    {
        get { return isConnected; }
        set { isConnected = value; }
    }

    private void Awake()
    {
        NPPrepLog("Initializing NP");

        // Asks the toolkit to cache trophy icons.
        int init_flags = Sony.NP.Main.kNpToolkitCreate_CacheTrophyIcons;
        // Subscribed before Initialize, so the handler is already in place when the toolkit
        // reports that initialization is done.
        Sony.NP.Main.OnNPInitialized += this.OnNPInitialized;
        Sony.NP.Main.Initialize(init_flags);

        Sony.NP.Main.OnLog += this.OnLog;
        Sony.NP.Main.OnLogWarning += this.OnLogWarning;
        Sony.NP.Main.OnLogError += this.OnLogError;

        Sony.NP.System.OnConnectionUp += this.System_OnConnectionUp;
        Sony.NP.System.OnConnectionDown += this.System_OnConnectionDown;
        Sony.NP.System.OnSysResume += this.System_OnSysResume;

        // These four event kinds share one handler, which only logs the message type and text.
        Sony.NP.System.OnSysNpMessageArrived += OnSomeEvent;
        Sony.NP.System.OnSysStorePurchase += OnSomeEvent;
        Sony.NP.System.OnSysStoreRedemption += OnSomeEvent;
        Sony.NP.System.OnSysEvent += OnSomeEvent;
        Sony.NP.System.OnGotNetInfo += this.OnSystemGotNetInfo;
        Sony.NP.System.OnNetInfoError += this.OnNetInfoError;
    }

    // Use this for initialization
    void Start()
    {


    }

    // Update is called once per frame
    void Update()
    {
        // Drives the toolkit every frame. The events subscribed in Awake are raised from this
        // update.
        Sony.NP.Main.Update();
    }

    static void NPPrepLog(string message)
    {
        Debug.Log("*NPPrep* " + message);
    }

    void OnNPInitialized(Sony.NP.Messages.PluginMessage msg)
    {
        NPPrepLog("OnNPInitialized");
        NPPrepLog("Sony.NP.System.IsConnected: " + Sony.NP.System.IsConnected);
        NPPrepLog("Sony.NP.User.IsSignedIn: " + Sony.NP.User.IsSignedIn);

        // Sign-in and the trophy request start only after the toolkit reports that it is
        // initialized.
        PSUser.SignIn();
        CheckTrophyStatus();
    }

    static void CheckTrophyStatus()
    {
        bool available = Sony.NP.Trophies.TrophiesAreAvailable;
        if(available)
        {
            NPPrepLog("Trophies are available.");
            
            Sony.NP.ErrorCode error = Sony.NP.Trophies.RequestTrophyInfo();
            // A failed request is logged and not retried.
            if (error != Sony.NP.ErrorCode.SCE_OK)
            {
                NPPrepLog("Error with RequestTrophyInfo: " + error.ToString());                
            }
        }
        else
        {
            NPPrepLog("Trophies are NOT available");
        }
    }

    void OnLog(Sony.NP.Messages.PluginMessage msg)
    {
        NPPrepLog(msg.Text);
    }

    void OnLogWarning(Sony.NP.Messages.PluginMessage msg)
    {
        NPPrepLog("WARNING: " + msg.Text);
    }

    void OnLogError(Sony.NP.Messages.PluginMessage msg)
    {
        NPPrepLog("ERROR?: " + msg.Text);
    }

    void OnSomeEvent(Sony.NP.Messages.PluginMessage msg)
    {
        NPPrepLog("Event: " + msg.type + " - " + msg.Text);
    }

    void System_OnConnectionUp(Sony.NP.Messages.PluginMessage msg)
    {
        NPPrepLog("System_OnConnectionUp event");
        isConnected = true;
    }

    void System_OnSysResume(Sony.NP.Messages.PluginMessage msg)
    {        
    }

    void System_OnConnectionDown(Sony.NP.Messages.PluginMessage msg)
    {
        NPPrepLog("System_OnConnectionDown event");
        isConnected = false;
    }

    void OnSystemGotNetInfo(Sony.NP.Messages.PluginMessage msg)
    {
        Sony.NP.System.NetInfoBasic netInfo = Sony.NP.System.GetNetInfo();
        Sony.NP.System.EnumConnectionStatus status = netInfo.connectionStatus;
        // Only a Connected status sets the flag. Every other status clears it.
        isConnected = (status == Sony.NP.System.EnumConnectionStatus.Connected);
        NPPrepLog("onSystemGotNetInfo, status: " + status);
    }

    void OnNetInfoError(Sony.NP.Messages.PluginMessage msg)
    {
        NPPrepLog("OnNetInfoError");
        isConnected = false;
    }
}
