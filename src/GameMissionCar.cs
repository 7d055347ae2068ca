/*
 * Moves a mission car through a numbered status state machine that Update advances every frame.
 * Call starts the pick-up from originPosition to boardingLocation. GetOn then waits until both
 * stopDuration has passed and ArrivedBoardingLocation has been signalled, after which the car
 * drives forward along its facing. Halfway through leaveDuration it shows the transition window,
 * and at the end it deactivates and fires onDriveAway. Enter runs a separate drop-off: drive to
 * getOffPostion, fire its callback, wait stopDuration, drive forward, then deactivate. Status 0
 * and unknown values leave the car idle.
 */
using UnityEngine;
using System;

public class GameMissionCar : MonoBehaviour
{
    float timer;
    public float speed = 5;
    public float leaveDuration = 5;
    public float stopDuration = 2;

    public Vector3 originPosition;
    public Vector3 boardingLocation;

    Action onCom;
    Action onDriveAway;
    /// <summary>
    /// Only Call (1), GetOn (2) and Enter (5) set this from outside. Update moves it on through 3,
    /// 4, 6 and 7.
    /// </summary>
    int status = 0;

    /// <summary>
    /// Set by ArrivedBoardingLocation and consumed in status 2. It can be set before GetOn and
    /// stays set until that wait ends.
    /// </summary>
    bool playerArrived;

    public Vector3 getOffPostion;
    Action onArriveGetOffPostion;
    public void Call(Action onCom)
    {
        status = 1;

        this.onCom = onCom;
        // The car is teleported back to its origin so that every Call restarts the approach from
        // the same spot.
        transform.position = originPosition;
        timer = 0;
        gameObject.SetActive(true);
    }

    public void ArrivedBoardingLocation()
    {
        playerArrived = true;
    }

    public void GetOn(Action onDriveAway)
    {
        status = 2;
        timer = 0;
        this.onDriveAway = onDriveAway;
    }

    public void Enter( Action onArriveGetOffPostion)
    {
        status = 5;
        transform.position = originPosition;
        gameObject.SetActive(true);
        this.onArriveGetOffPostion = onArriveGetOffPostion;
    }

    public void GetOff()
    {

    }

    // Update is called once per frame
    public void Update()
    {
        switch (status)
        {
            case 1:
                // MoveTowards never overshoots the target. Status stays 1 after arrival, so onCom
                // is cleared to make it fire only once.
                transform.position = Vector3.MoveTowards(transform.position,boardingLocation,Time.deltaTime * speed);
                if(Vector3.Distance(transform.position, boardingLocation) < 0.1f)
                {
                    onCom?.Invoke();
                    onCom = null;
                }
                break;
            case 2:
                timer +=Time.deltaTime;
                // Both conditions are needed. With stopDuration 2, a player arriving at 1s leaves
                // once the timer passes 2s, while a player arriving at 3s leaves at 3s.
                if(timer > stopDuration && playerArrived)
                {
                    playerArrived = false;
                    timer = 0;
                    status = 3;
                }
                break;
            case 3:
                timer +=Time.deltaTime;
                // Statuses 3, 4 and 7 drive along the car's forward axis with no target, so only
                // the timer ends them.
                transform.position += transform.forward * Time.deltaTime * speed;
                // The timer is not reset on entering status 4. With leaveDuration 5, the window
                // shows after 2.5s and the car deactivates at 5s in total.
                if(timer >leaveDuration*0.5f)
                {
                    status = 4;
                    GUITransition.showWnd();
                }
                break;
            case 4:
                timer +=Time.deltaTime;
                transform.position += transform.forward * Time.deltaTime * speed;
                // Once the object is inactive Unity stops calling Update, so status stays at 4
                // until Call or Enter is used again.
                if(timer >leaveDuration)
                {
                    gameObject.SetActive(false);
                    onDriveAway?.Invoke();
                    onDriveAway = null;
                }
                break;
            case 5:
                transform.position = Vector3.MoveTowards(transform.position,getOffPostion,Time.deltaTime * speed);
                if(Vector3.Distance(transform.position, getOffPostion) < 0.1f)
                {
                    onArriveGetOffPostion?.Invoke();
                    // Changing status here makes the callback fire only once. Resetting the timer
                    // makes the stop wait count from arrival.
                    status = 6;
                    timer = 0;
                    
                }
                break;
            case 6:
                timer +=Time.deltaTime;
                if(timer > stopDuration)
                {
                    status = 7;
                }
                break;
            case 7:
                timer +=Time.deltaTime;
                transform.position += transform.forward * Time.deltaTime * speed; 
                // The timer carries over from status 6 without a reset, so the drive-away lasts
                // about leaveDuration minus stopDuration; for example, 5 - 2 = 3 seconds.
                if(timer >leaveDuration)
                {
                    gameObject.SetActive(false);
                }
                break;
            default:
                break;
        }
    }
}
