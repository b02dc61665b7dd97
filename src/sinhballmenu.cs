/*
 * Spawns a random prefab from ball under this object when play starts, keeps it in g for destroy,
 * and makes ballchup shrink to half size and grow back over two chained tweens.
 */
using UnityEngine;
using DG.Tweening;

public class sinhballmenu : MonoBehaviour
{
    public static sinhballmenu instance;
    public GameObject[] ball;
    public Vector3[] vitrisinh;
    public GameObject ballchup;
    Vector2 velocity;
    GameObject g;
    
    
    void Awake()
    {
        instance = this;
    }
    // Start is called before the first frame update
    void Start()
    {
    
    sinhball();
    
    

    }
    public void sinhball()
    {
        int vitri = Random.Range(0, vitrisinh.Length ); 
        // ball needs at least one entry, since Random.Range(0, 0) gives 0.
        int Qball=Random.Range(0,ball.Length);
        
        
        g = Instantiate(ball[Qball], transform.position, Quaternion.identity);
        g.transform.SetParent(transform,false);
    }
    public void destroy()
    {
        // Only the most recent spawn is removed, because each sinhball call overwrites g.
        Destroy(g);
    }

    public void chupvao()
    {
        // The shrink takes 0.2 seconds and then chupra grows it back in another 0.2 seconds, so
        // one pulse lasts 0.4 seconds.
        ballchup.transform.DOScale(Vector3.one*0.5f,0.2f).SetEase(Ease.InQuad).OnComplete(() =>
        {
            chupra();
        });
    }
    void chupra()
    {
        ballchup.transform.DOScale(Vector3.one, 0.2f).SetEase(Ease.OutQuad);
    }
}
