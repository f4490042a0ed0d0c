using UnityEngine;
using System.Collections;
/// <summary>
/// luggage loads & passenger loaders
/// </summary>
[System.Serializable]
public class JobCompPassLugg5 : MonoBehaviour
{
    public CarTask5 CarTaskScript;
    public PlayerCar5 VeichleScript;

    string TagToCheck;  // tag to check the carerigh, "luggageLoader"
    int CollisionCount;

    public Transform StartPoint, EndPoint;
    Vector3 StartPos, EndPos;
    public Transform[] ObjectsToMove;    // all the transform luggage bags here
    public float Speed = 1, DelayInSeconds = 1;                                // the speed and delay time in second to deliver bags one by one... pretty funny    
    int Count;                                                              // the speed 
    float MaxObjects;
    bool LastObject;                                                        // to check and declare or set value for 'last object of this type '

    public bool LuggageLoader;
    public GameObject[] LuggageOnDolly;

    public float BeltSpeed = 0.5f;
    public Renderer BeltRenderer;
    bool StartBelt;

    Vector2 offset = new Vector2(0, 1);
    Material BeltMaterial;
    /// <summary>
    /// sets the tag and find length of array of objects and also sets the values of transforms
    /// </summary>
    public void Start()
    {
        if (LuggageLoader)
            TagToCheck = "luggageloader";
        else if (!LuggageLoader)
            TagToCheck = "passengerloader";

        BeltMaterial = BeltRenderer.material;
        // Stored as a float, so the comparisons with Count below are done in floating point.
        MaxObjects = ObjectsToMove.Length;
        StartPos = StartPoint.position;
        EndPos = EndPoint.position;
    }
    /// <summary>
    /// sets the belt texture offset = moving at a set speed
    /// </summary>
    public void Update()
    {
        if (StartBelt)
        {
            // make belt move if startbelt is true
            offset.y -= Time.deltaTime * BeltSpeed;
            BeltMaterial.SetTextureOffset("_MainTex", offset);
        }
    }
    /// <summary>
    /// when collider is entered 4 times = it stops the veichle and starts moving the objects
    /// </summary>
    /// <param name="coll"></param>
    public void OnTriggerEnter(Collider coll)
    {
        if (coll.gameObject.tag == TagToCheck)
        {
            // increase the count
            CollisionCount++;
            // if it has entered enough times = then compelted
            if (CollisionCount == 4)
                AllDone();
        }
    }
    
    public void OnTriggerExit(Collider coll)
    {
        // you dont need the other half of OnTrigger within same line
        if (coll.gameObject.tag == TagToCheck)
            CollisionCount--;
    }

    /// <summary>
    /// stops the veichle, starts the belt and the coroutine to move the objects
    /// </summary>
    void AllDone()
    {
        VeichleScript.StopTheVeichle();
        if (LuggageLoader)
            StartBelt = true;
        StartCoroutine(MoveOneByOne());
    }
    public IEnumerator MoveOneByOne()
    {
        while(Count < MaxObjects)
        {
            // if last index then lastobject
            if (Count == MaxObjects - 1)
                LastObject = true;
            // create object
            Transform MovingObject = Instantiate(ObjectsToMove[Count], StartPos, Quaternion.identity);
            // moveit
            StartCoroutine(MoveObjects(MovingObject, Count, LastObject));           // this coroutine disables object once it reached the place
            // delay
            yield return new WaitForSeconds(DelayInSeconds);
            // This guard always holds inside the loop, so Count goes up once for each spawned
            // item.
            if (Count < MaxObjects)
                Count++;
        }
    }
    public IEnumerator MoveObjects(Transform @object, int objectindex, bool lastone)
    {
        // Exact equality works because MoveTowards snaps to EndPos on the last step.
        while (@object.position != EndPos)
        {
            @object.position = Vector3.MoveTowards(@object.position, EndPos, Time.deltaTime * Speed);
            yield return null;
        }
        // destroy the object
        Destroy(@object.gameObject);
        if (LuggageLoader)                                        // for luggage loader only - activate luggage in - its screipt to move
            LuggageOnDolly[objectindex].SetActive(true);                        // if the object is there then activate
        if (lastone)
        {
            StartBelt = false;
            StartCoroutine(VeichleScript.StartTheVeichle());
        }
    }
}
