/*
 * Records a respawn point every timeToSet seconds and moves this object back to it when R is
 * pressed. Start finds the object named _Mustang, and each save pairs that car's rotation with
 * this object's own position. Each save also adds half a second to the spawn delay shared through
 * Spawner.currentWait.
 */
using UnityEngine;

public class CheckPoint : MonoBehaviour {

        public GameObject checkPoint;
        public Transform target;
		public float interval;
		public int timeToSet;
		
		public CarControl m_carControl;
		
        void Start ()
        {
			if(checkPoint == null)
			{
				Debug.Log("Please attack a checpoint object to this script");
			}
			m_carControl = GameObject.Find("_Mustang").GetComponent<CarControl>();
			target = GameObject.Find("_Mustang").GetComponent<Transform>();
        }

        void Update ()
        {

				// Counts elapsed seconds, so with timeToSet 5 a save happens about every 5 s.
				interval += 1 * Time.deltaTime;

				if(interval >= timeToSet)
				{
					SetCheckPoint();
				}
				
				if(Input.GetKeyDown(KeyCode.R))
				{
					ResetCar();
				}
	
        }

        void SetCheckPoint()
        {
			interval = 0;
			
            checkPoint.transform.rotation = target.transform.rotation;
            checkPoint.transform.position = transform.position;
			Spawner.currentWait += 0.5f; 	
        }

        void ResetCar()
		{
            transform.position = checkPoint.transform.position;
            transform.rotation = checkPoint.transform.localRotation;
		}

}
