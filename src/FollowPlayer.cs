/*
 * Makes a companion character follow a master Transform using three states, where Pausing is 1,
 * Idle is 2 and FollowMaster is 3. Each state change also switches between the idle and moving
 * animations, through either the legacy Animation component or the Animator "run" bool, depending
 * on useMecanim. Start tags the object "Friend", picks the model and starts the idle animation.
 * Update then runs each frame unless there is no master or freeze or GlobalConditionC.freezeAll is
 * set. It starts following at startFollowDistance and stops within masterDistance.
 */
using UnityEngine;

[RequireComponent(typeof(CharacterMotorC))]
public class FollowPlayer : MonoBehaviour {
	public Transform master;
	public GameObject mainModel;
	public bool useMecanim;
	public Animator animator;
	
	public AnimationClip movingAnimation;
	public AnimationClip idleAnimation;
	
	public AnimationClip hurtAnimation;
	
	public bool freeze;
	
	public float detectRange = 50.0f;
	/// <summary>
	/// With the defaults the follower starts moving once the master is 2 units away and stops at 1
	/// unit, so a distance such as 1.5 keeps whatever state it already has.
	/// </summary>
	public float startFollowDistance = 2.0f;
	public float masterDistance = 1.0f;
	/// <summary>
	/// Units per second; Update scales it by Time.deltaTime.
	/// </summary>
	public float speed = 3.0f;
	
	enum AIStatef {Pausing = 1, Idle, FollowMaster}
	private AIStatef followState;
	public AudioClip hurtVoice;
	
	void Start () {
		gameObject.tag="Friend";
	
		if(!useMecanim)
			animator = GetComponent<Animator>();
			
		if(!mainModel)
			mainModel = gameObject;
	
		if(!master)
			print("Please Assign It\'s Master first");
        
		//set default animation
		followState = AIStatef.Idle;
		
		if(!useMecanim){
	        mainModel.GetComponent<Animation>().Play(idleAnimation.name);
	        // Layer 10 is above the layer of the idle and moving clips, so the hurt clip takes
	        // precedence over them while it plays.
	        if(hurtAnimation) mainModel.GetComponent<Animation>()[hurtAnimation.name].layer=10;
		}
		else{
			if(!animator){
				animator = mainModel.GetComponent<Animator>();
			}
			animator.SetBool("run", false);
		}

	}
	
	/// <summary>
	/// Returns Vector3.zero when there is no master; otherwise the master's position at this
	/// object's height, so only horizontal distance is measured.
	/// </summary>
	Vector3 GetMasterPosition(){
		if(!master)
			return Vector3.zero;
		Vector3 pos = master.position;
		pos.y = transform.position.y;
		return pos;
	}
	
	// Update is called once per frame
	void Update () {
		CharacterController controller = GetComponent<CharacterController>();
		
		if(!master)
			return;

		if(freeze || GlobalConditionC.freezeAll)
			return;
		
		if(followState==AIStatef.FollowMaster){
			// This check uses the full 3D distance, including height, unlike the Idle branch,
			// which uses GetMasterPosition.
			if((master.position - transform.position).magnitude <= masterDistance){
				followState = AIStatef.Idle;
				if(!useMecanim)
		        	mainModel.GetComponent<Animation>().Play(idleAnimation.name);
		        else
					animator.SetBool("run", false);
			}
			else{
				// Moves along the facing set by the previous frame's LookAt and then turns again;
				// LookAt uses the master's full position, so the follower can pitch up or down.
				Vector3 forward = transform.TransformDirection (Vector3.forward);
	
				controller.Move (forward * speed * Time.deltaTime);
				
				Vector3 targetPosition = master.position;
				transform.LookAt(targetPosition);
			}
		}
		else
		if((master.position - transform.position).magnitude >= startFollowDistance && followState != AIStatef.FollowMaster){
        	followState = AIStatef.FollowMaster;
        	
        	if(!useMecanim)
	        	mainModel.GetComponent<Animation>().Play(movingAnimation.name);
	        else
				animator.SetBool("run", true);
		}
		
		else if(followState == AIStatef.Pausing){
			print ("Pause");
			float distanceToMaster =  (transform.position - GetMasterPosition()).magnitude;
			if(distanceToMaster <= detectRange)
			{
				followState=AIStatef.FollowMaster;
				if(!useMecanim)
			        mainModel.GetComponent<Animation>().Play(movingAnimation.name);
			    else
					animator.SetBool("run", true);
			}
		}
		
		
		else if(followState==AIStatef.Idle){
			float distanceToMaster =  (transform.position - GetMasterPosition()).magnitude;
			if(distanceToMaster >= startFollowDistance){
				followState=AIStatef.FollowMaster;
				if(!useMecanim)
			        mainModel.GetComponent<Animation>().Play(movingAnimation.name);
			    else
					animator.SetBool("run", true);
			}
		}
	}
}
