using UnityEngine;

/// <summary>
/// Switches the sprite and the label between up and down looks when it receives the OnTouch
/// messages by name.
/// </summary>
public class ButtonOLD : MonoBehaviour {

	//assign sprites to play with them
	public Sprite upSprite;
	public Sprite downSprite;
	
	//own sprite renderer
	private SpriteRenderer sr;
	
	//conditionals
	public bool isDown;
	public bool isUp;

	//sprite text
	public bool haveText;
	/// <summary>
	/// When set, the sprite never changes, but the label still follows the touch state.
	/// </summary>
	public bool isStatic;
	public TextMesh text;
	public string upText;
	public string downText;
	public Color upTextColor;
	public Color downTextColor;

	//when the game object instantiates
	void Start(){
		//set the own sprite renderer
		sr = GetComponent<SpriteRenderer>();
	}

	//when a touch occurs on entering
	void OnTouchDown(){
		isDown = true;
		isUp = false;
		if(!isStatic)
			sr.sprite = downSprite;
		if(haveText){
			text.text = downText;
			text.color = downTextColor;
		}
	}

	//when a touch occurs and stays
	void OnTouchStay(){
		if(!isStatic)
			sr.sprite = downSprite;
		isDown = true;
		isUp = false;
		if(haveText){
			text.text = downText;
			text.color = downTextColor;
		}
	}

	//when a touch occurs and leaves
	void OnTouchUp(){
		if(!isStatic)
			sr.sprite = upSprite;
		isDown = false;
		isUp = true;
		if(haveText){
			text.text = upText;
			text.color = upTextColor;
		}
	}

	//when touch exit
	void OnTouchExit(){
		// The up look is restored only if the touch leaves while pressed; after an exit both flags
		// are false.
		if(isDown){
			if(haveText){
				text.text = upText;
				text.color = upTextColor;
			}
			if(!isStatic)
				sr.sprite = upSprite;
		}
		//put the conditionals to false
		isDown = false;
		isUp = false;
	}
}
