/*
 * On each mouse press spawns one aim marker at the pressed world point under cha, replacing the
 * previous one, and on release reparents con under chaao.
 */
using UnityEngine;
public class creatpoint : MonoBehaviour {
	public static creatpoint instance;
	public GameObject ballBG;
	public GameObject cha;
	public Vector3 _start;
	public int _aimStep;
	GameObject _currentAim;
    public GameObject con;
    public GameObject chaao;
    public GameObject aa;

    void Start () 
	{
		instance  = this;
		instantiate();
	}
	
	
	void Update ()
	{
		if(Input.GetMouseButtonDown(0))
		{
			_start = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			 instantiate();
            
		}
        if (Input.GetMouseButtonUp(0))
        {
            tachcon();
        }
    }
	public void instantiate()
	{
		_aimStep = 0;
		for(int i=0;i<10;i++)
		{
			
			// Every integer leaves no remainder against 0.5, so each of the ten passes destroys
			// the current marker and, from the second pass on, spawns a new one; one marker
			// remains and _aimStep ends at 10.
			if(i%0.5==0)
			{
				Destroy(_currentAim);
				if(_aimStep!=0)
				{
					_currentAim = Instantiate(ballBG,new Vector3(_start.x,_start.y,0),Quaternion.identity);
					_currentAim.transform.parent = cha.transform;
				}
				_aimStep++;
			}
			
		}
	}
public void tachcon()
    {
        con.transform.parent = chaao.transform;
    }
  
      

}
