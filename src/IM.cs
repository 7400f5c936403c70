using UnityEngine;

/// <summary>
/// The battle's on-screen pad, on GameManager.goIM. Its buttons call onButtonDown/onButtonUp with
/// the BTN index. State is static so Player and GameManager read it without a reference, and reads
/// false while the pad is off.
/// </summary>
public class IM : MonoBehaviour
{
    public enum BTN { pause, attack, skill_1, skill_2, back, up, down }

    public static IM instance;

    const float SWIPE_MIN = 40f;    // screen units the held pointer must move in one frame

    static bool isOn;
    static int[] pressFrames = new int[7];
    static bool[] helds = new bool[7];
    static int sampledFrame;
    static bool isSwiped, isSwipeUsed, wasHeld;
    static float lastX, lastY;

    void Awake(){
        instance = this;
        clear();
    }

    void OnEnable(){
        clear();
        isOn = true;
    }

    void OnDisable(){
        clear();
    }

    void Update(){
        sample();
    }

    public void onButtonDown(int _btn){
        if(!isOn || _btn < 0 || _btn >= helds.Length) return;
        pressFrames[_btn] = Time.frameCount;
        helds[_btn] = true;
    }

    public void onButtonUp(int _btn){
        if(_btn >= 0 && _btn < helds.Length) helds[_btn] = false;
    }

    /// <summary>
    /// True during the one frame after the press: a press during frame N (or between N and N+1)
    /// is seen by every script in frame N+1, whatever their order.
    /// </summary>
    public static bool getButtonDown(BTN _btn){
        return isOn && Time.frameCount == pressFrames[(int)_btn] + 1;
    }

    /// <summary>True while held, and in the frame after a press even if already released.</summary>
    public static bool getAxis(BTN _btn){
        return isOn && (helds[(int)_btn] || getButtonDown(_btn));
    }

    /// <summary>True in the frame the held pointer moves SWIPE_MIN or more; once per touch.</summary>
    public static bool checkSwipe(){
        if(!isOn) return false;
        sample();
        return isSwiped;
    }

    // Samples the pointer once per frame, from whichever caller comes first.
    static void sample(){
        if(sampledFrame == Time.frameCount) return;
        sampledFrame = Time.frameCount;
        bool held = Input.GetMouseButton(0);
        Vector3 pos = Input.mousePosition;
        float dx = pos.x - lastX, dy = pos.y - lastY;
        isSwiped = held && wasHeld && !isSwipeUsed && dx * dx + dy * dy >= SWIPE_MIN * SWIPE_MIN;
        isSwipeUsed = held && (isSwipeUsed || isSwiped);
        wasHeld = held;
        lastX = pos.x;
        lastY = pos.y;
    }

    static void clear(){
        isOn = false;
        for(int i = 0; i < helds.Length; i++){
            pressFrames[i] = -10;
            helds[i] = false;
        }
        sampledFrame = -10;
        isSwiped = isSwipeUsed = wasHeld = false;
    }
}
