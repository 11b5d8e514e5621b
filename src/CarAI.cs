/*
 * Drives an AI car at the object named "_Mustang" by writing steering, throttle, gear and brake
 * values into the inherited m_CarControl. Each Update lets Ram set the brake target, steers toward
 * the target, then calls Drive, which copies that target, so Ram must run first. A nearly stopped
 * car beyond RAM_DISTANCE is destroyed once ShouldDestroy has set canDestroy.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CarAI : CarExternalInput 
{
	public enum CAR_STATE
	{
		NodePath = 0,
		RamTarget = 1
	}

	// How quickly should the AI react to steering?
	public float steerInterval = 2.0f;
	public float steerIntervalMargin = 1.0f;
	public float steerSpeed = 4.0f;
	public float steerStraightRandom = 0.4f;

	// How quickly should te AI react to acceleration?
	public float throttleInterval = 5.0f;
	public float throttleIntervalMargin = 2.0f;
	public float throttleSpeed = 3.0f;

	public float throttleForwardRandom = 0.8f;
	public float throttleReverseRandom = 0.6f;

	private float m_targetSteer;
	private float m_nextSteerTime;

	private float m_targetThrottle = 5.0f;
	private int m_targetGear = 1;
	private float m_targetBrake = 0;
	private float m_nextThrottleTime;

	private const int MIN_SPEED = 7;

	private float maxAllowedSpeed = 0;

	private const int RAM_DISTANCE = 20;

	private float arrestTime = 5.0f;
		
		
	public Spawner spawner;
	public CarDamage carDamage;
	
	public Transform carTargetT;
	public Node nodeTarget;
	public int nodeTargetIndex;
	public Node lastNodeTarget;
	public bool hasSpawned;
	
	public float nosAmount;
	
	public GameObject explosion;
	
	#region STATE MANAGEMENT

	public CAR_STATE carState = CAR_STATE.NodePath;
	/// <summary>
	/// Entering RamTarget runs Ram and leaving it runs RamRevert. Setting the same state again runs
	/// neither.
	/// </summary>
	private CAR_STATE CarState
	{
		get { return this.carState; }
		set 
		{
			if (this.carState != CAR_STATE.RamTarget && value == CAR_STATE.RamTarget)
				this.Ram();
			else if (this.carState == CAR_STATE.RamTarget && value != CAR_STATE.RamTarget)
				this.RamRevert();
			this.carState = value;
		}
	}
	
	#endregion
	/// <summary>
	/// Set by AIControl for the chosen difficulty. Only such cars raise the spawner flag when
	/// destroyed.
	/// </summary>
	public bool origCar = false;
	
	// Use this for initialization
	void Start () 
	{	
		if (m_CarControl.enabled)
			StartCoroutine(this.ShouldDestroy());
		carTargetT = GameObject.Find("_Mustang").GetComponent<Transform>();
		
		
		this.m_targetThrottle = 5.0f;
		
		Object[] nodes = FindObjectsOfType(typeof(Node));
		// Every node whose name contains "START" is assigned in turn, so the last one found wins.
		// With none found, nodeTarget is left unchanged.
		foreach (Node n in nodes)
		{
			if (n.name.Contains("START"))
			{
				this.nodeTarget = n;
			}
		}
		
		carDamage = GetComponent<CarDamage>();
		spawner = GameObject.Find("Main Camera").GetComponent<Spawner>();
	}
	
	
	
	IEnumerator ShouldDestroy()
	{
		yield return new WaitForSeconds(3.0f);
		this.canDestroy = true;	
	}

	
	
	private void DestroyCar()
	{
		// Inputs are zeroed and the brake applied before the explosion and destruction.
		this.m_CarControl.forwardSpeed = 0;
		this.m_CarControl.steerInput = 0;
		this.m_CarControl.brakeInput = 10;
		this.rigidbody.AddExplosionForce(10000,transform.position,150);	
		Instantiate(explosion, this.transform.position, Quaternion.identity);
		if (origCar)
			spawner.spawnCar = true;
		Destroy(this.gameObject);
	}
	
	private void Steer(float turnSpeed, float turnAmount)
	{
		// MoveTowards limits the change to turnSpeed per second. With turnSpeed 1, going from 0 to
		// 0.5 takes half a second.
		this.m_CarControl.steerInput = Mathf.MoveTowards(this.m_CarControl.steerInput, turnAmount, turnSpeed * Time.deltaTime);
	}
	
	private void Drive(float throttleChangeSpeed, float throttle)
	{
		this.m_CarControl.motorInput = Mathf.MoveTowards(this.m_CarControl.motorInput, throttle, throttleChangeSpeed * Time.deltaTime);
		// Gear and brake come from m_targetGear and m_targetBrake, so Brake and Ram only take
		// effect on the next Drive call.
		this.m_CarControl.gearInput = this.m_targetGear;
		this.m_CarControl.brakeInput = this.m_targetBrake;
		this.m_CarControl.handbrakeInput = 0;
	}
	
	private void Brake(float amount)
	{
		this.m_targetBrake = amount;
	}

	private void SteerTowardsTarget(Vector3 target)
	{
		Vector3 localTarget = transform.InverseTransformPoint(target);
		// Atan2 of local x and z gives the signed angle from the car's forward axis, positive to
		// the right. For example, 45 degrees right gives a steer input of 0.25.
		float targetAngle = Mathf.Atan2(localTarget.x, localTarget.z) * Mathf.Rad2Deg;

		// DON'T turn to keep it straight
		if (targetAngle > 1 && targetAngle < 180)
		{
			// Only angles beyond one degree either way steer. Otherwise steerInput keeps its
			// current value instead of easing back to zero.
			Steer(1.0f, targetAngle / 180.0f);
		}
		else if (targetAngle < -1 && targetAngle > -180)
		{
			Steer(1.0f, targetAngle / 180.0f);
		}
	}

	public float distanceToNode;
	public float distanceToTarget;

	public bool canDestroy = false;

	void Ram()
	{
		Vector3 localTarget = transform.InverseTransformPoint(this.carTargetT.position);
		float targetAngle = Mathf.Atan2(localTarget.x, localTarget.z) * Mathf.Rad2Deg;
		
		// Beyond 30 degrees off-axis the car brakes so it can turn. Within that cone it releases
		// the brake and raises maxSpeed and motorPerformancePeak.
		if (targetAngle > 30 || targetAngle < -30)
		{		
			m_targetBrake = 1;
		}
		else
		{
			m_targetBrake = 0;
			m_CarControl.maxSpeed = 120;
			m_CarControl.motorPerformancePeak = 13;
		}
	}

	void RamRevert()
	{
		m_CarControl.maxSpeed = 90;
		m_CarControl.motorPerformancePeak = 12;
	}

	private void AssignSpeedForNode()
	{
		if (this.lastNodeTarget != null)
		{
			// Limit speed to node allowed speed
			if(this.lastNodeTarget.MaxSpeedMultiplier[this.nodeTargetIndex] == 1.0f)
			{
				this.Accelerate();
				return;
			}

			// The allowed speed shrinks linearly with distance. At half of BRAKE_DISTANCE_MAX,
			// with maxSpeed 90 and multiplier 0.5, it is 22.5. Near the node it is clamped up to
			// MIN_SPEED.
			this.maxAllowedSpeed = (this.distanceToNode / Node.BRAKE_DISTANCE_MAX) * this.m_CarControl.maxSpeed * this.lastNodeTarget.MaxSpeedMultiplier[this.nodeTargetIndex];
			
			if(this.maxAllowedSpeed < MIN_SPEED)
				this.maxAllowedSpeed = MIN_SPEED;
			
			if(this.m_CarControl.forwardSpeed > this.maxAllowedSpeed)
			{
				this.Drive(1.0f, 0);
				// Set after Drive, because Drive copies m_targetBrake into brakeInput and would
				// overwrite the full brake.
				this.m_CarControl.brakeInput = 1.0f;
			}
			else
				this.Accelerate();
		}
		else
		{
			this.Accelerate();
		}
	}

	private void AssignSpeedForRam()
	{
		this.maxAllowedSpeed = (this.distanceToTarget / Node.BRAKE_DISTANCE_MAX) * this.m_CarControl.maxSpeed;
		
		if(this.maxAllowedSpeed < MIN_SPEED)
			this.maxAllowedSpeed = MIN_SPEED;
		
		if(this.m_CarControl.forwardSpeed > this.maxAllowedSpeed)
		{
			this.Drive(1.0f, 0);
			this.m_CarControl.brakeInput = 1.0f;
		}
		else
			this.Accelerate();
	}

	private void Accelerate()
	{
		this.Drive(1.0f, 1);
		this.m_CarControl.brakeInput = 0;
	}
	
	void Update () 
	{
		this.distanceToTarget = Vector3.Distance(this.transform.position, this.carTargetT.transform.position);
		Ram();
		SteerTowardsTarget(this.carTargetT.position);
		this.Drive(1.0f, 1);
		// While CarControl is enabled, a new ShouldDestroy coroutine starts every frame.
		if(this.m_CarControl.enabled)
			StartCoroutine(this.ShouldDestroy());
		// A stopped car within RAM_DISTANCE of the target is not destroyed.
		if (this.m_CarControl.forwardSpeed < 1 && this.canDestroy && (Vector3.Distance(this.transform.position, this.carTargetT.position) > RAM_DISTANCE)) 
		{
			this.DestroyCar();
		}
		if (distanceToTarget < RAM_DISTANCE) 
		{
			// Within RAM_DISTANCE this overrides any 13 that Ram set earlier in the same frame.
			this.m_CarControl.motorPerformancePeak = 14;	
		}
	}
}
