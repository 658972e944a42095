/*
 * Holds the time a pause began and two interrupt flags. Only the constructor can set them, since
 * every setter is private. Note that its flag parameters come recon-first.
 */
using System;
/// <summary>
/// Awake from pause data.
/// </summary>
public class AwakeFromPauseData
{
   public AwakeFromPauseData(DateTime pauseTime,bool interruptRecon, bool interruptAwaking)
    {
        this.pauseTime = pauseTime;
        this.interruptAwaking = interruptAwaking;
        this.interruptRecon = interruptRecon;
    }	

    public DateTime pauseTime {  get; private set; }

    public bool interruptRecon
    {
        get;
        private set;
    }

    public bool interruptAwaking
    {
        get;
        private set;
    }
}
