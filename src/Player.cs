/*
 * A vehicle driven through two wheel colliders, on a road made of six track pieces that repeat.
 * Start lowers the centre of mass and lays pieces 2 to 5 end to end. Each Update derives speed and
 * engine RPM, shifts gears, sets the engine pitch, leans the body, and applies throttle and
 * speed-dependent steering. It then calls RepeatTrack, which moves the piece behind the car to the
 * front. The onTrack flags and trackCounter carry that cycle from frame to frame.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class Player : MonoBehaviour
{
    public WheelCollider FrontWheel;
    public WheelCollider BackWheel;
    /// <summary>
    /// Indexed by CurrentGear both in Update and in ShiftGears, so it must be non-empty and
    /// CurrentGear must stay inside it.
    /// </summary>
    public float[] GearRatio;
    public int CurrentGear;
    private float CurSpeed;
    private int SteerAngle;
    public float EngineTorque = 380f;
    public float MaxEngineRPM = 3000f;
    public float MinEngineRPM = 1000f;
    private float EngineRPM;
    public GameObject track1;
    public GameObject track2;
    public GameObject track3;
    public GameObject track4;
    public GameObject track5;
    public GameObject track6;
    public GameObject TrackBottomCollider;
    /// <summary>
    /// RepeatTrack keeps exactly one of these flags true, advancing 1 through 6 and back to 1.
    /// </summary>
    public bool onTrack1 = true;
    public bool onTrack2;
    public bool onTrack3;
    public bool onTrack4;
    public bool onTrack5;
    public bool onTrack6;
    public int trackWidth;
    public int trackCounter;
    private int counter = 1;
    
    public virtual void Start()
    {
        // centerOfMass is a struct copy, so it is changed and then assigned back; y goes to -0.8
        // in local space.
        Vector3 centerOfMass = GetComponent<Rigidbody>().centerOfMass;
        centerOfMass.y = -0.8f;
        GetComponent<Rigidbody>().centerOfMass = centerOfMass;
        // The road piece length along z, truncated to int; all track placement and crossing
        // thresholds are multiples of it.
        trackWidth = (int)TrackBottomCollider.GetComponent<Collider>().bounds.size.z;
        
        // Pieces 2 to 5 go to z at 1 to 4 widths; with width 100 that is 100, 200, 300 and 400.
        Vector3 position = track2.transform.position;
        position.z = trackWidth;
        track2.transform.position = position;
        
        position = track3.transform.position;
        position.z = 2 * trackWidth;
        track3.transform.position = position;
        
        position = track4.transform.position;
        position.z = 3 * trackWidth;
        track4.transform.position = position;
        
        position = track5.transform.position;
        position.z = 4 * trackWidth;
        track5.transform.position = position;
    }
    
    public virtual void Update()
    {
        // Drag rises with speed; at 50 m/s it is 0.2.
        CurSpeed = GetComponent<Rigidbody>().velocity.magnitude * 3;
        GetComponent<Rigidbody>().drag = GetComponent<Rigidbody>().velocity.magnitude / 250;
        EngineRPM = BackWheel.rpm / 2 * GearRatio[CurrentGear];
        ShiftGears();
        // The pitch is |EngineRPM / MaxEngineRPM| + 1, capped at 2. At 1500 of 3000 RPM it is 1.5,
        // and it never drops below 1.
        GetComponent<AudioSource>().pitch = Mathf.Abs(EngineRPM / MaxEngineRPM) + 1;
        if (!(GetComponent<AudioSource>().pitch <= 2))
            GetComponent<AudioSource>().pitch = 2;
        float leanAngle = Mathf.LerpAngle(transform.rotation.eulerAngles.z, -BackWheel.steerAngle * 2, 5 * Time.deltaTime);
        Quaternion rotation = transform.rotation;
        Vector3 angles = rotation.eulerAngles;
        angles.z = leanAngle;
        rotation.eulerAngles = angles;
        transform.rotation = rotation;
        // The vertical axis runs from -1 to 1, so a negative input gives reverse torque; a higher
        // ratio gives less torque.
        BackWheel.motorTorque = EngineTorque / GearRatio[CurrentGear] * Input.GetAxis("Vertical");
        // This uses the SteerAngle set on the previous frame, because the speed checks below run
        // after it.
        FrontWheel.steerAngle = SteerAngle * Input.GetAxis("Horizontal");
        // Later checks overwrite earlier ones. At speed 120 the value becomes 7, then 4, then 2,
        // ending at 2; below 30 it is 10. At exactly 30 no check passes, so the previous value
        // stays.
        if (!(CurSpeed <= 30))
            SteerAngle = 7;
        if (!(CurSpeed <= 60))
            SteerAngle = 4;
        if (!(CurSpeed <= 100))
            SteerAngle = 2;
        if (!(CurSpeed <= 150))
            SteerAngle = 1;
        if (!(CurSpeed >= 30))
            SteerAngle = 10;
        RepeatTrack();
    }
    
    /// <summary>
    /// The search tests rear wheel rpm times each ratio without the halving used for EngineRPM.
    /// Upshifting picks the first index whose product is below MaxEngineRPM: with ratios 4, 3, 2,
    /// wheel rpm 1000 and max 3000, it picks index 2. Downshifting scans from the last index for a
    /// product above MinEngineRPM. If no gear fits, the current gear stays.
    /// </summary>
    public virtual void ShiftGears()
    {
        int gear;
        
        if (!(EngineRPM < MaxEngineRPM))
        {
            gear = CurrentGear;
            for (int i = 0; i < GearRatio.Length; i++)
				if (!(BackWheel.rpm * GearRatio[i] >= MaxEngineRPM))
                {
					gear = i;
					break;
				}
            CurrentGear = gear;
        }
        if (!(EngineRPM > MinEngineRPM))
        {
            gear = CurrentGear;
            for (int i = GearRatio.Length - 1; i >= 0; --i)
				if (!(BackWheel.rpm * GearRatio[i] <= MinEngineRPM))
                {
					gear = i;
					break;
				}
            CurrentGear = gear;
        }
    }
    
    /// <summary>
    /// When the car's z reaches trackCounter*width + width/10 (integer division), the piece before
    /// the current one in the cycle moves to (trackCounter+5)*width. With width 100 and counter 0,
    /// crossing z 10 sends track6 to 500, then crossing 110 sends track1 to 600. The returns limit
    /// it to one move per call, so several crossings are handled over later frames.
    /// </summary>
    public virtual void RepeatTrack()
    {
        int nextZ;
        Vector3 position;
        
        if (onTrack1)
            if (!(transform.position.z < trackCounter * trackWidth + (trackWidth / 10)))
            {
                nextZ = (trackCounter + 4) * trackWidth + trackWidth;
                position = track6.transform.position;
                position.z = nextZ;
                track6.transform.position = position;
                onTrack1 = false;
                onTrack2 = true;
                onTrack3 = false;
                onTrack4 = false;
                onTrack5 = false;
                onTrack6 = false;
                trackCounter++;
                
                return;
            }
        if (onTrack2)
            if (!(transform.position.z < trackCounter * trackWidth + (trackWidth / 10)))
            {
                nextZ = (trackCounter + 4) * trackWidth + trackWidth;
                position = track1.transform.position;
                position.z = nextZ;
                track1.transform.position = position;
                onTrack1 = false;
                onTrack2 = false;
                onTrack3 = true;
                onTrack4 = false;
                onTrack5 = false;
                onTrack6 = false;
                trackCounter++;
                
                return;
            }
        if (onTrack3)
            if (!(transform.position.z < trackCounter * trackWidth + (trackWidth / 10)))
            {
                nextZ = (trackCounter + 4) * trackWidth + trackWidth;
                position = track2.transform.position;
                position.z = nextZ;
                track2.transform.position = position;
                onTrack1 = false;
                onTrack2 = false;
                onTrack3 = false;
                onTrack4 = true;
                onTrack5 = false;
                onTrack6 = false;
                trackCounter++;
                
                return;
            }
        if (onTrack4)
            if (!(transform.position.z < trackCounter * trackWidth + (trackWidth / 10)))
            {
                nextZ = (trackCounter + 4) * trackWidth + trackWidth;
                position = track3.transform.position;
                position.z = nextZ;
                track3.transform.position = position;
                onTrack1 = false;
                onTrack2 = false;
                onTrack3 = false;
                onTrack4 = false;
                onTrack5 = true;
                onTrack6 = false;
                trackCounter++;
                
                return;
            }
        if (onTrack5)
            if (!(transform.position.z < trackCounter * trackWidth + (trackWidth / 10)))
            {
                nextZ = (trackCounter + 4) * trackWidth + trackWidth;
                position = track4.transform.position;
                position.z = nextZ;
                track4.transform.position = position;
                onTrack1 = false;
                onTrack2 = false;
                onTrack3 = false;
                onTrack4 = false;
                onTrack5 = false;
                onTrack6 = true;
                trackCounter++;
                
                return;
            }
        if (onTrack6)
            if (!(transform.position.z < trackCounter * trackWidth + (trackWidth / 10)))
            {
                nextZ = (trackCounter + 4) * trackWidth + trackWidth;
                position = track5.transform.position;
                position.z = nextZ;
                track5.transform.position = position;
                onTrack1 = true;
                onTrack2 = false;
                onTrack3 = false;
                onTrack4 = false;
                onTrack5 = false;
                onTrack6 = false;
                trackCounter++;
            }
    }
    
    public virtual void Main()
    {
    }
}
