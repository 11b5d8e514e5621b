// Stand-in for the vehicle-physics package: a plain car controller that drives its Rigidbody from its
// inputs, the base for scripts that drive a car instead of the player, and the package's other components.
using UnityEngine;

public class CarControl : MonoBehaviour
{
	public float motorInput;
	public float brakeInput;
	public float handbrakeInput;
	public float steerInput;
	public int gearInput = 1;
	public float maxSpeed = 50;
	public float motorPerformancePeak = 5;
	public bool readUserInput = true;
	/// <summary>
	/// Speed along the car's forward axis, in units a second.
	/// </summary>
	public float forwardSpeed;

	const float brakeDeceleration = 25;
	const float turnRate = 2;

	void Update()
	{
		if (readUserInput)
		{
			steerInput = Input.GetAxis("Horizontal");
			motorInput = Mathf.Clamp(Input.GetAxis("Vertical"), 0, 1);
			brakeInput = Mathf.Clamp(-Input.GetAxis("Vertical"), 0, 1);
		}
		// The body's own velocity counts, so a push given to it carries on.
		float speed = Vector3.Dot(rigidbody.velocity, transform.forward) + motorInput * gearInput * motorPerformancePeak * Time.deltaTime;
		speed = Mathf.MoveTowards(speed, 0, (brakeInput + handbrakeInput) * brakeDeceleration * Time.deltaTime);
		forwardSpeed = Mathf.Clamp(speed, -maxSpeed, maxSpeed);
		transform.Rotate(0, steerInput * forwardSpeed * turnRate * Time.deltaTime, 0);
		rigidbody.velocity = transform.forward * forwardSpeed;
	}
}

/// <summary>
/// The base for a script that drives the car of its own object in place of the player.
/// </summary>
public class CarExternalInput : MonoBehaviour
{
	protected CarControl m_CarControl;

	void Awake()
	{
		m_CarControl = GetComponent<CarControl>();
		m_CarControl.readUserInput = false;
	}
}

public class CarSettings : MonoBehaviour
{
}

public class CarVisuals : MonoBehaviour
{
}

public class CarDamage : MonoBehaviour
{
}

public class CamFreeView : MonoBehaviour
{
}
