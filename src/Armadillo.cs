/*
 * Drives a moving armadillo: Awake finds the child "ArmadilloAnimation", starts its animator clip
 * and sets its facing, and Update moves the object left or right every frame. Speed stays zero
 * until a trigger tagged "Activator" calls Activate, and a "Desactivator" trigger deactivates the
 * whole object. ArmadilloCollision calls PlayDead, which stops the motion, launches the body
 * upward, flips it and puts it on layer 0.
 */
using UnityEngine;

public class Armadillo : MonoBehaviour {

    public enum ArmadilloDirection { Right, Left };
    public enum ArmadilloAnimation { Walk, Roll };

    public ArmadilloDirection Direction;
    public ArmadilloAnimation Animation;
    public float Speed;

    private Transform _transform;
    private Transform _armadilloTransform;
    /// <summary>
    /// Starts at zero, so the armadillo stands still until Activate copies Speed in; PlayDead sets
    /// it back to zero.
    /// </summary>
    private float _currentSpeed;

    public void PlayDead()
    {
        this._currentSpeed = 0;
        // One upward impulse of 500 units; this needs a Rigidbody2D on the same object.
        this.GetComponent<Rigidbody2D>().AddForce(Vector2.up * 500f);
        this.transform.Rotate( 0f, 0f, 180f);
        this.gameObject.layer = 0;
    }

    void Awake()
    {
        this._transform = this.transform;
        this._armadilloTransform = this.transform.FindChild("ArmadilloAnimation");

        switch (this.Animation)
        {
            case ArmadilloAnimation.Walk:
                this._armadilloTransform.GetComponent<Animator>().Play("Walk");
                break;
            case ArmadilloAnimation.Roll:
                this._armadilloTransform.GetComponent<Animator>().Play("Roll");
                // Rolling swaps the child's collider to a 1x1 box.
                this._armadilloTransform.GetComponent<BoxCollider2D>().size = new Vector2(1f, 1f);
                break;
            default:
                break;
        }

        if (this.Direction == ArmadilloDirection.Right)
        {
            // An x scale of -1 mirrors the child sprite so it faces right; Left keeps the scale as
            // authored.
            this._armadilloTransform.localScale = new Vector3(-1f, 1f, 1f);
        }
    }

    void OnTriggerEnter2D(Collider2D collider)
    {
        if(collider.tag == "Activator")
            this.Activate();

        if(collider.tag == "Desactivator")
            this.gameObject.SetActive(false);
    }
	
    void Activate()
    {
        this._currentSpeed = this.Speed;
    }

	// Update is called once per frame
	void Update () 
    {
        switch (this.Direction)
        {
            case ArmadilloDirection.Right:
                // Scaling by Time.deltaTime makes Speed units per second, e.g. Speed 3 at 60 fps
                // moves 0.05 units per frame.
                this._transform.Translate(Vector3.right * this._currentSpeed * Time.deltaTime);
                break;
            case ArmadilloDirection.Left:
                this._transform.Translate(Vector3.left * this._currentSpeed * Time.deltaTime);
                break;
            default:
                break;
        }
	}
}
