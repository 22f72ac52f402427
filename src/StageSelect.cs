/*
 * Controls one stage marker on the world map. It labels itself with its stage number and hides
 * while locked. When clicked it sends the bunny along the path, and when newly unlocked it pops in
 * while the camera follows it.
 */
using UnityEngine;

public class StageSelect : MonoBehaviour
{
    public Transform ConnectedPath;
    public int Stage;
   
    Transform _previousCameraTarget;
    MeshRenderer _textMeshRenderer;
    
    const float ANIMATION_SPEED = 2f;
   
    void Awake()
    {
        Transform t = transform.FindChild("StageTxt");
        t.GetComponent<TextMesh>().text = Stage.ToString();
        _textMeshRenderer = t.GetComponent<MeshRenderer>();
    }
    
    void Start()
    {
        // Stages above the unlocked one are hidden and unclickable, e.g. stage 5 when LastUnlocked
        // is 3.
        if(Stage > WorldManager.LastUnlocked)
        {
            Enable(false);
        }
    }
    
    void OnMouseDown()
    {
        // While the store is open, clicks that land beneath it are ignored.
        if(WorldManager.PreventClickThrough)
        {
            return;
        }

        WorldManager.LastStageClicked = Stage;
        WorldManager.Bunny.GoToStage(ConnectedPath);
    }
    
    public void ActivateLevel()
    {
        Enable(true);
        transform.localScale = Vector3.zero;
        // The camera's follow target is switched to this stage during the scale-in tween and
        // restored when the tween completes.
        Follow f = Camera.main.GetComponent<Follow>();
        _previousCameraTarget = f.Target;
        f.Target = transform;
        Go.to(transform, ANIMATION_SPEED, new GoTweenConfig().scale(1f).setEaseType(GoEaseType.ElasticInOut)).setOnCompleteHandler(c =>
        {
            SetCameraBackToTarget();  
        }); 
    }
    
    void Enable(bool enable)
    {
        GetComponent<SpriteRenderer>().enabled = enable;
        GetComponent<BoxCollider2D>().enabled = enable;
        _textMeshRenderer.enabled = enable;
    }
    
    void SetCameraBackToTarget()
    {
        Camera.main.GetComponent<Follow>().Target = _previousCameraTarget;
    }
}
