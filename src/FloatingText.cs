/*
 * Shows a short-lived text popup that rises and then hides itself. Awake caches every child Text
 * and tints it color_3. show activates the object, writes the string to every Text, recolors the
 * last one, places and scales the popup and starts a 0.75-second timer. Update then lifts the
 * popup until the timer runs out and deactivates it.
 */
using UnityEngine;
using UnityEngine.UI;

public class FloatingText : MonoBehaviour
{

    private Text[] texts; 
    private float timer;
    
    public Color color_1;
    public Color color_2;
    public Color color_3;
    
    Vector3 position;
    private Vector3 normalScale;
    private Vector3 criticalScale;
    
    void Awake()
    {
        texts = GetComponentsInChildren<Text>();
        position = new Vector3(0,0,0);
        normalScale = new Vector3(1,1,1);
        criticalScale = new Vector3(1.5F,1.5F,1);
        timer = 0;
        
        for(int i = 0;i<texts.Length;i++)
        {
            texts[i].color = color_3;   
        }
        

    }
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (timer > 0)
        {
            timer -= Time.deltaTime;
            
            // At 320 units per second, the popup climbs about 240 local units over the 0.75-second
            // life set in show.
            position.y += 320 * Time.deltaTime;
            transform.localPosition = position;
            
            if (timer <= 0)
            {
                gameObject.SetActive(false);
            }
        }
    }


    public void show(string _text, float _x, float _y,int _color, bool _isCritical)
    {  
        
        // Activating first runs Awake on first use, which fills texts before the loops below read
        // it.
        gameObject.SetActive(true);
        
        for(int i = 0;i<texts.Length;i++)
        {
            texts[i].text = _text;   
        }
        
        // This needs at least one child Text. Only the last one found gets color_1 when _color is
        // 1, or color_2 for any other value; the others keep color_3 from Awake.
        texts[texts.Length-1].color = (_color == 1 ? color_1 : color_2);   
        
        position.x = _x;
        position.y = _y;
        
        transform.localPosition = position;
        // The critical scale leaves z at 1, so a critical popup is drawn 1.5 times wider and
        // taller than a normal one.
        transform.localScale = (_isCritical ? criticalScale : normalScale);
        timer = 0.75f;
    }
    
}
