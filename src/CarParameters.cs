/*
 * A car-selection screen component. On each left mouse press it casts a ray from the second camera
 * and moves the selected index down or up when the hit collider's name contains "left" or "right".
 * Every frame Update wraps that index into 0 to 3, copies it into the shared carName, picks one of
 * four six-value stat arrays and loads those values into the p fields. Then, depending on obj and
 * this GameObject's exact name, it either stretches a bar to match one stat or writes one stat
 * into a TextMesh.
 */
using UnityEngine;
using UnityScript.Lang;
[System.Serializable]
public class CarParameters : MonoBehaviour
{
	[System.NonSerialized]
    public static  int carName = 0;
    public int carNo = 0;
    /// <summary>
    /// Values are read in this order: top speed, acceleration, handling, strength, weight, nitro.
    /// </summary>
    public Array car00=new Array(1.8f,3.8f,7.8f,8.6f,2.2f,1.5f);
    public Array car01=new Array(2.3f,6.8f,5.5f,6f,3.2f,2.4f);
    public Array car02=new Array(2.9f,5.6f,4.3f,7.7f,4.1f,9.9f);
    public Array car03=new Array(2.2f,4.7f,6.6f,6.7f,3.2f,2.4f);
    public Array currentCar=new Array();
    public float pTopSpeed = 0;
    public float pAcceleration = 0;
    public float pHandling=0;
    public float pStrength=0;
    public float pWeight=0;
    public float pNitro=0;
    public int obj=0;
    public int test=0;
    public int x1=0;
    public int y1=0;
    public int x2=0;
    public int y2=0;
    public int x3=0;
    public int y3=0;
    public int x4=0;
    public int y4=0;
    public float originalWid=2048;
    public float originalHeig=1536;
    public Vector3 scale;
    public GUIStyle left;
    public GUIStyle right;
    public RaycastHit hit;
    public Camera second;
    public void Start()
    {
    }
    public void control(Vector3 screenPosition){
        	Ray ray=second.ScreenPointToRay(screenPosition);
            // Only the first collider within 4000 units counts; a name containing both "left" and
            // "right" nets no change.
            if(Physics.Raycast(ray,out hit,4000)){
            if(hit.collider.name.Contains("left"))
                carNo--;
            if(hit.collider.name.Contains("right"))
                carNo++;
            }
    }
    public void Update()
    {
       if(Input.GetKeyDown(KeyCode.Mouse0)){
       control(Input.mousePosition);
       }
       // control moves carNo by at most one per frame, so only 4 and -1 need wrapping: 3 then
       // right becomes 0, and 0 then left becomes 3.
       if(carNo>=4)
          carNo=0;
       if(carNo<=-1)
          carNo=3;
       carName=carNo;
       currentCar.length=6;
       if(carNo==0)
         currentCar = car00;
       else if(carNo==1)
         currentCar = car01;
       else if(carNo==2)
         currentCar = car02;
       else if(carNo==3)
         currentCar = car03;
       // Each cast unboxes a stored float; an entry of any other type would throw
       // InvalidCastException.
       pTopSpeed=(float)currentCar[0];
       pAcceleration=(float)currentCar[1];
       pHandling=(float)currentCar[2];
       pStrength=(float)currentCar[3];
       pWeight=(float)currentCar[4];
       pNitro=(float)currentCar[5];
        // For bars, the stat times 0.1 becomes the x scale. For example, car 0's top speed of 1.8
        // gives 0.18, while y and z are left unchanged.
        if(obj==0){
            if(this.name=="Cube_TopSpeed"){
             var  temp1= this.transform.localScale;
             temp1.x=pTopSpeed*0.1f;
             this.transform.localScale= temp1;
            }
            if(this.name=="Cube_Acceleration"){
              var  temp2= this.transform.localScale;
              temp2.x=pAcceleration*0.1f;
              this.transform.localScale= temp2;
             }
            if(this.name=="Cube_Handling"){
              var  temp3= this.transform.localScale;
              temp3.x=pHandling*0.1f;
              this.transform.localScale= temp3;
             }
            if(this.name=="Cube_STRENGTH"){
              var  temp4= this.transform.localScale;
              temp4.x=pStrength*0.1f;
              this.transform.localScale= temp4;
             }
            if(this.name=="Cube_WEIGHT"){
              var  temp5= this.transform.localScale;
              temp5.x=pWeight*0.1f;
              this.transform.localScale= temp5;
             }
            if(this.name=="Cube_NITRO"){
              var  temp6= this.transform.localScale;
              temp6.x=pNitro*0.1f;
              this.transform.localScale= temp6;
             } 
        }
        // For labels, the name must match exactly, and GetComponent must find a TextMesh on this
        // object.
        if(obj==1){
             if(this.name=="Text_TopSpeedvalue")
                    GetComponent<TextMesh>().text=pTopSpeed.ToString();
             if(this.name=="Text_Accelerationvalue")
                    GetComponent<TextMesh>().text=pAcceleration.ToString();
             if(this.name=="Text_Handlingvalue")
                    GetComponent<TextMesh>().text=pHandling.ToString();
             if(this.name=="Text_STRENGTHvalue")
                    GetComponent<TextMesh>().text=pStrength.ToString();
             if(this.name=="Text_WEIGHTvalue")
                    GetComponent<TextMesh>().text=pWeight.ToString();
             if(this.name=="Text_NITROvalue")
                    GetComponent<TextMesh>().text=pNitro.ToString();
        }
    }
}
