using UnityEngine;

public class UiImage : MonoBehaviour
{
    public Transform gob3d;
    public RectTransform imageRec;
    public Vector3 offset;
    public static float UpAndDown;
    void Start()
    {
        gob3d.transform.Find("Player");

    }


    void Update()
    {
        follow();
    }

    void follow()
    {
        Vector3 worldPos = Camera.main.WorldToScreenPoint(gob3d.position);
        Vector3 playerPos=new Vector3(worldPos.x,0,0);
        // UpAndDown of 1 puts the image at screen top and 0 at the bottom; x tracks the player.
        offset = new Vector3(0, Screen.height*UpAndDown, 0);
        imageRec.position = playerPos+offset;
    }
}
