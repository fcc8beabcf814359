/*
 * Turns EasyJoystick drag events into movement flags on Stick and into parameters on the attached
 * Animator. Each frame, Update checks the current state of Animator layer 0 and sets especial
 * while an attack, pistol or death state plays. While especial is set, On_JoystickMove ignores all
 * input. Releasing the stick named Move_Turn_Joystick clears the flags and resets the Animator.
 */
using UnityEngine;

public class JoystickEvent : MonoBehaviour {

	/// <summary>
	/// Recomputed by Update every frame.
	/// </summary>
	private bool especial;
	private Animator animator;
	void Start(){
		// Needs an Animator on the same GameObject, since every other method reads it.
		animator = GetComponent<Animator>();
	}
	void Update(){
		// This check resets especial to false each frame, so the two checks below can only turn it
		// back on.
		if (animator.GetCurrentAnimatorStateInfo (0).IsName ("mariposa") | animator.GetCurrentAnimatorStateInfo (0).IsName ("airKick") | animator.GetCurrentAnimatorStateInfo (0).IsName ("frontkick") | animator.GetCurrentAnimatorStateInfo (0).IsName ("especial") ) {
			especial=true;
		}else{
			especial=false;
		}
		if(animator.GetCurrentAnimatorStateInfo(0).IsName("pistola_uno")||animator.GetCurrentAnimatorStateInfo(0).IsName("pistola_dos")||animator.GetCurrentAnimatorStateInfo(0).IsName("pistola_tres")){
			especial=true;
		}
		if(animator.GetCurrentAnimatorStateInfo(0).IsName("Dead")||animator.GetCurrentAnimatorStateInfo(0).IsName("Dead_fin")||animator.GetCurrentAnimatorStateInfo(0).IsName("pistola_tres")){
			especial=true;
		}
	}
	void OnEnable(){
		// The same handlers are removed in both OnDisable and OnDestroy.
		EasyJoystick.On_JoystickMove += On_JoystickMove;
		EasyJoystick.On_JoystickMoveEnd += On_JoystickMoveEnd;	
	}

	void OnDisable(){
		EasyJoystick.On_JoystickMove -= On_JoystickMove;
		EasyJoystick.On_JoystickMoveEnd -= On_JoystickMoveEnd;	
	}

	void OnDestroy(){
		EasyJoystick.On_JoystickMove -= On_JoystickMove;
		EasyJoystick.On_JoystickMoveEnd -= On_JoystickMoveEnd;		
	}

	void On_JoystickMoveEnd(MovingJoystick move){
		// End events from any other joystick are ignored.
		if(move.joystickName == "Move_Turn_Joystick"){
			animator.SetInteger("state",0);
			Stick.movD=false;
			Stick.correrD=false;
			Stick.movI=false;
			Stick.correrI=false;
			Stick.cubierto=false;
			animator.SetBool("cubierto",false);
			Stick.cargando=false;
			animator.SetBool("ki",false);

		}
	}

	void On_JoystickMove(MovingJoystick move)
	{		

		if(especial==false){
			if(!animator.GetCurrentAnimatorStateInfo(0).IsName("frenar")){
				// Walking right needs x in (0, 0.7] and |y| < 0.3, while running needs x >= 0.8.
				// For example, x = 0.75 falls between the bands and sets nothing.
				if( (move.joystickAxis.x>0)&&move.joystickAxis.x<=0.7&&move.joystickAxis.y<0.3&&(move.joystickAxis.y>-0.3)){
					// While Stick.salto is set and the facing matches, the object moves 7 units
					// per second instead of setting walk flags.
					if(Stick.salto&&Stick._currentDirection=="right"){
						transform.Translate(Vector3.right * 7 * Time.deltaTime);
					}else{
						Stick.movD=true;
						animator.SetInteger("state",1);
					}
				}else if(move.joystickAxis.x>=0.8&&move.joystickAxis.y<0.3&&(move.joystickAxis.y>-0.3)){	
					if(Stick.salto&&Stick._currentDirection=="right"){
						transform.Translate(Vector3.right * 7 * Time.deltaTime);
					}else{
						Stick.correrD=true;			
					}				
				}
				if( (move.joystickAxis.x<0)&&move.joystickAxis.x>=-0.7&&move.joystickAxis.y<0.3&&(move.joystickAxis.y>-0.3)){
					if(Stick.salto&&Stick._currentDirection=="left"){
						transform.Translate(Vector3.right * 7 * Time.deltaTime);
					}else{
						Stick.movI=true;
						animator.SetInteger("state",1);
					}
				}else if(move.joystickAxis.x<=-0.8&&move.joystickAxis.y<0.3&&(move.joystickAxis.y>-0.3)){
					if(Stick.salto&&Stick._currentDirection=="left"){
						transform.Translate(Vector3.right * 7 * Time.deltaTime);
					}else{
						Stick.correrI=true;
					}
				}
			}
			// In a cover state, this runs after the block above, so state 2 overwrites the state 1
			// set there.
			if((animator.GetCurrentAnimatorStateInfo(0).IsName("cubierto"))||(animator.GetCurrentAnimatorStateInfo(0).IsName("cubierto2"))){
				if( (move.joystickAxis.x>0)&&move.joystickAxis.x<=0.7&&move.joystickAxis.y<0.3&&(move.joystickAxis.y>-0.3)){
					Stick.movD=true;
					animator.SetInteger("state",2);
				}else if( (move.joystickAxis.x<0)&&move.joystickAxis.x>=-0.7&&move.joystickAxis.y<0.3&&(move.joystickAxis.y>-0.3)){
					Stick.movI=true;
					animator.SetInteger("state",2);
				}
			}
			// A straight jump needs y > 0.5 and |x| < 0.1. It is refused if a diagonal flag,
			// Stick.especial or salto is already set.
			if( (move.joystickAxis.y>0.5)&&move.joystickAxis.x<0.1&&move.joystickAxis.x>-0.1&&!Stick.movUD&&!Stick.movUI&&!Stick.especial&&!Stick.salto){
				if(!animator.GetCurrentAnimatorStateInfo(0).IsName("frenar")){
					Stick.movU=true;
				}
			}
			// Diagonals need y > 0.5 and |x| > 0.5, and they are skipped once movU is set.
			if((move.joystickAxis.y>0.5)&&move.joystickAxis.x>0.5&&Stick.movU==false){
				if(!animator.GetCurrentAnimatorStateInfo(0).IsName("frenar")&&Stick.especial==false){
					Stick.movUD=true;
				}
			}
			if((move.joystickAxis.y>0.5)&&move.joystickAxis.x<-0.5&&Stick.movU==false){
				if(!animator.GetCurrentAnimatorStateInfo(0).IsName("frenar")&&Stick.especial==false){
					Stick.movUI=true;
				}
			}
			// Any push below -0.2 sets cargando, regardless of the horizontal checks, and it stays
			// set until release.
			if (move.joystickAxis.y < -0.2 && move.joystickAxis.y >= -1) {
				Stick.cargando=true;
			}
		}
	}
}
