/*
 * Treats the active user signing out, or re-pairing their controller, as a sign-out, but only
 * while the attached screen is enabled and is its state manager's current state. On a sign-out it
 * flags the engagement screen and resets every carousel screen's option selector. It then raises
 * SignedOutEvent and, if UseDefaultAction is set, moves the title object to the origin and changes
 * to TitleScreen after two frame ends. In the editor on the Xbox platform, pressing Q triggers the
 * same path.
 */
using System;
using UnityEngine;
using Users;
using System.Collections;

// ReSharper disable once CheckNamespace
public class XboxSignoutEventController : MonoBehaviour
{
    private BaseScreen _Screen;
    private TitleScreen _TitleObject;

    /// <summary>
    /// When false, the built-in return to TitleScreen is skipped and only SignedOutEvent
    /// subscribers react.
    /// </summary>
    public bool UseDefaultAction = true;
    
    public event Action SignedOutEvent;

    private void Awake()
    {
        // These handlers are added in Awake and never removed.
        UsersManager.OnUserSignOut +=UsersManager_OnUserSignOut;
        UsersManager.OnControllerPairingChanged +=
            UsersManager_OnControllerPairingChanged;
 
        _Screen = GetComponent<BaseScreen>();
        GetTitleObject();
    }

    private void UsersManager_OnControllerPairingChanged(string controllerType, ulong controllerId,
        User previousUser, User user)
    {
        // Both handlers and XboxSignedOut repeat these two checks, so only a screen that is
        // currently active reacts.
        if (!_Screen.enabled) return;
        if (_Screen.StateManager.CurrentState != _Screen) return;
        Debug.Log("***XboxSignoutEventController*** We got on controller pairing changed: " + controllerType +
                  ", controllerID: " + controllerId + ", previousUser:" + previousUser.Id + ", user: " + user.Id + ". Active User ID: "+ XboxOnePrep.ActiveUserID);
        
        //we check if we are the same user id as the active user. Does not matter what else happens, this user is not the one we care about.
        if (previousUser.Id == XboxOnePrep.ActiveUserID)
        {
            Debug.Log("we had someone change pairings as the active user. Need to go back to engagement.");
            XboxOnePrep.ActiveUserID = user.Id; //This is a hack because we're getting updates from UsersManager which is not in sync with our user changes
            XboxSignedOut();
        }
    }

    private void UsersManager_OnUserSignOut(int id)
    {
        if (!_Screen.enabled) return;
        if (_Screen.StateManager.CurrentState != _Screen) return;
        Debug.Log("***XboxSignoutEventController*** Got user signed out - " + id + " - current Active User ID ="+ XboxOnePrep.ActiveUserID);
        
        // && binds tighter than ||, so this fires when no users remain, or when users remain and
        // the signed-out id is the active user.
        if (UsersManager.Users.Count == 0 || UsersManager.Users.Count > 0 && id == XboxOnePrep.ActiveUserID)
        {
            Debug.Log("***XboxSignoutEventController*** we logged out the active user and need to go back to engagement screen");
            XboxSignedOut();
        }
        else
        {
            Debug.Log("***XboxSignoutEventController*** we logged out the non-active user and will not return to engagement");
        }
    }

    private void GetTitleObject()
    {
        ScreenManager screenManager = FindObjectOfType<ScreenManager>();
        // Picks the first TitleScreen under the ScreenManager, inactive ones included. Indexing
        // [0] throws if there is none.
        TitleScreen[] _titleScreens = screenManager.GetComponentsInChildren<TitleScreen>( true );
        _TitleObject = _titleScreens[ 0 ];
    }

    private void Update()
    {
        // The Q shortcut runs only when the platform reports Xbox and the game is running in the
        // editor.
        if (PlatformController.GetCurrentPlatform() != CustomRuntimePlatforms.XBox
            || !Application.isEditor || !Input.GetKeyDown(KeyCode.Q))
        {
            return;
        }
        XboxSignedOut();
    }

    private void XboxSignedOut()
    {
        if (!_Screen.enabled) return;
        if (_Screen.StateManager.CurrentState != _Screen) return;

        EngagementScreenController.ShouldBeTriggered = true;

        ResetCarouselSelectors();

        if(SignedOutEvent !=null)
        {
            SignedOutEvent();
        }

        if (UseDefaultAction)
        {
            if (_TitleObject != null)
                _TitleObject.transform.position = Vector3.zero;
            StartCoroutine(WaitToChangeState());
        }
    }

    /// <summary>
    /// The state change is requested only after two end-of-frame waits, not in the frame where the
    /// sign-out was handled.
    /// </summary>
    private IEnumerator WaitToChangeState()
    {
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        _Screen.StateManager.ChangeState<TitleScreen>();
    }

    private void ResetCarouselSelectors()
    {
        // The ScreenManager is looked up again on each sign-out, and every CarouselBaseScreen
        // under it is reset, inactive ones included.
        ScreenManager screenManager = FindObjectOfType<ScreenManager>();
        CarouselBaseScreen[] _baseSubScreens =screenManager.GetComponentsInChildren<CarouselBaseScreen>(true);

        foreach (CarouselBaseScreen carouselBaseScreen in _baseSubScreens)
        {
                carouselBaseScreen.ResetOptionsSelector();
        }

    }
}
