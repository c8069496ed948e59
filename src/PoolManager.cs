/*
 * Recycles GameObjects, characters, bullets and arrows instead of instantiating every time. Spawn
 * methods take from a named queue when it has items; otherwise they instantiate a copy renamed to
 * the pool key. Push methods deactivate an object and park it under a per-name child of one root
 * "Pool" object. PoolDic holds the GameObject and Character_Base queues and PoolDic_Arrow holds
 * the Bullet and Arrow queues, so each spawn method reads the dictionary its matching push writes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PoolManager : SigleManger<PoolManager>
{
    /// <summary>
    /// Keyed by pool name. One PoolData keeps separate GameObject and Character_Base queues under
    /// the same name.
    /// </summary>
    public Dictionary<string, PoolData> PoolDic=new Dictionary<string, PoolData>();
    public Dictionary<string, PoolData_Arrow> PoolDic_Arrow = new Dictionary<string, PoolData_Arrow>();
    /// <summary>
    /// Created lazily by the first push, and shared as the parent of every pool container.
    /// </summary>
    public GameObject poolObject;

    /// <summary>
    /// 根据信息生成子弹
    /// </summary>
    /// <param name="obj"></param>
    /// <param name="name"></param>
    /// <returns></returns>
    public Bullet Spwan_Bullet(Bullet obj, string name) {
        
        // Bullets live in PoolDic_Arrow, filled by PushObj(Bullet, string).
        if (PoolDic_Arrow.ContainsKey(name) && PoolDic_Arrow[name].PoolQueue_Bullet.Count>0)
        {
            return PoolDic_Arrow[name].GetObj_Bullet();
        }
        else
        {
            Bullet temp = GameObject.Instantiate(obj);
            // The clone is renamed to the key, replacing Unity's "(Clone)" suffix, so it can be
            // pushed back under the same name.
            temp.name = name;
            return temp;
        }
    }
    public Arrow Spwan_Arrow(Arrow obj, string name) {
        if (PoolDic_Arrow.ContainsKey(name) && PoolDic_Arrow[name].PoolQueue_arrow.Count > 0)
        {
            return PoolDic_Arrow[name].GetObj_Arrow();
        }
        else
        {
            Arrow temp =GameObject.Instantiate(obj);
            temp.name = name;
            return temp;
        }
    }
    /// <summary>
    /// 根据信息生成角色
    /// </summary>
    /// <param name="obj">gameobj</param>
    /// <param name="name">对象池的名字</param>
    /// <returns></returns>
    public Character_Base spwnObj(Character_Base obj, string name)
    {

        // The Count check matters because Dequeue on an empty queue throws
        // InvalidOperationException.
        if (PoolDic.ContainsKey(name) && PoolDic[name].PoolQueue_character.Count > 0)
        {
            return PoolDic[name].GetObj_Chacter();
        }
        else
        {
            Character_Base temp = GameObject.Instantiate(obj);
            temp.name = name;
            return temp;
        }
    }
    public GameObject spwnObj(string ObjPath) {
        // ObjPath serves as both the Resources path and the pool key.
        if (PoolDic.ContainsKey(ObjPath) && PoolDic[ObjPath].PoolQueue.Count > 0)
        {
            return PoolDic[ObjPath].GetObj();
        }
        else
        {
            // When the asset is missing, Resources.Load returns null and Instantiate throws. The
            // catch logs the path, and the method returns null.
            try
            {
                GameObject temp = GameObject.Instantiate(Resources.Load<GameObject>(ObjPath));
                temp.name = ObjPath;
                return temp;
            }
            catch
            {
                Debug.Log(ObjPath);
            }
        }
        return null;
    }
    public GameObject spwnObj(GameObject obj,string name) {
        
        if (PoolDic.ContainsKey(name) && PoolDic[name].PoolQueue.Count > 0)
        {
            return PoolDic[name].GetObj();
        }
        else
        {
            try
            {
                GameObject temp = GameObject.Instantiate(obj);
                temp.name = name;
                
                return temp;
            }
            catch
            {
                Debug.Log(obj.name);
            }
        }
        return null;
    }


    /// <summary>
    /// Every push skips inactive objects. Pushing deactivates an object, so one already in a pool
    /// is not queued again.
    /// </summary>
    public void PushObj(string objName, GameObject obj) {
        if (!obj.activeSelf)//代表当前的gameobj是上次加载的对象池的
        {
            return;
        }
        if (poolObject == null)
        {
            poolObject = new GameObject("Pool");
            poolObject.transform.parent = null;

        }

        // The first push under a name creates its PoolData, along with that PoolData's container
        // under the root.
        if (!PoolDic.ContainsKey(objName))
        {
            PoolDic.Add(objName, new PoolData(poolObject, objName));
        }
        PoolDic[objName].PushObj(obj); 
    }
    /// <summary>
    /// Behaves like PushObj(string, GameObject) with the arguments in the other order.
    /// </summary>
    public void PushObj(GameObject obj,string pool_name) {
        if (!obj.activeSelf)//代表当前的gameobj是上次加载的对象池的
        {
            return;
        }
        if (poolObject == null)
        {
            poolObject = new GameObject("Pool");
            poolObject.transform.parent = null;

        }

        if (!PoolDic.ContainsKey(pool_name))
        {
            PoolDic.Add(pool_name, new PoolData(poolObject, pool_name));
        }
        PoolDic[pool_name].PushObj(obj);
    }
    /// <summary>
    /// Characters go to the same PoolData as GameObjects of that name, but into its character
    /// queue.
    /// </summary>
    public void PushObj(Character_Base obj, string objName) {
        if (!obj.gameObject.activeSelf)//代表当前的gameobj是上次加载的对象池的
        {
            return;
        }
        if (poolObject == null)
        {
            poolObject = new GameObject("Pool");
            poolObject.transform.parent = null;

        }

        if (!PoolDic.ContainsKey(objName))
        {
            PoolDic.Add(objName, new PoolData(poolObject, objName));
        }
        PoolDic[objName].PushObj(obj);
    }
    /// <summary>
    /// Bullets go to PoolDic_Arrow, the dictionary Spwan_Bullet reads.
    /// </summary>
    public void PushObj(Bullet OBJ, string NAME)
    {
        if (!OBJ.gameObject.activeSelf)//代表当前的gameobj是上次加载的对象池的
        {
            return;
        }
        if (poolObject == null)
        {
            poolObject = new GameObject("Pool");
            poolObject.transform.parent = null;

        }

        if (!PoolDic_Arrow.ContainsKey(NAME))
        {
            PoolDic_Arrow.Add(NAME, new PoolData_Arrow(poolObject, NAME));
        }
        PoolDic_Arrow[NAME].PushObj_Bullet(OBJ);
    }
    public void Push_Arrow(Arrow obj, string name)
    {
        if (!obj.gameObject.activeSelf)//代表当前的gameobj是上次加载的对象池的
        {
            return;
        }
        if (poolObject == null)
        {
            poolObject = new GameObject("Pool");
            poolObject.transform.parent = null;

        }

        if (!PoolDic_Arrow.ContainsKey(name))
        {
            PoolDic_Arrow.Add(name, new PoolData_Arrow(poolObject, name));
        }
        PoolDic_Arrow[name].PushObj_Arrow(obj);
    }

    /// <summary>
    /// Only the dictionaries are emptied. The "Pool" root and its parked children stay in the
    /// scene, and poolObject still refers to the root.
    /// </summary>
    public void ClearPool()
    {
        PoolDic.Clear();
        PoolDic_Arrow.Clear();
    }
}

/// <summary>
/// 对象池的数据结构
/// </summary>
public class PoolData {
    public List<GameObject> PoolList;
    public Queue<GameObject> PoolQueue;
    public Queue<Character_Base> PoolQueue_character;

    public GameObject PoolDataObj;

    /// <summary>
    /// Each pool gets a container GameObject named after the pool and parented under the shared
    /// root.
    /// </summary>
    public PoolData(GameObject fatherObj,string name)
    {
        PoolQueue=new Queue<GameObject>();
        PoolQueue_character = new Queue<Character_Base>();
        PoolDataObj = new GameObject($"{name}");

        PoolDataObj.transform.parent = fatherObj.transform;

    }


    public void PushObj(GameObject obj) {
        PoolQueue.Enqueue(obj);
        obj.transform.parent=PoolDataObj.transform;
        obj.SetActive(false);
    }
    public void PushObj(Character_Base obj)
    {
        PoolQueue_character.Enqueue(obj);
        obj.transform.parent = PoolDataObj.transform;
        obj.gameObject.SetActive(false);
    }
    public Character_Base GetObj_Chacter() {
        Debug.Log("spwan");
        // Callers check Count first, since Dequeue throws on an empty queue. Unlike GetObj, this
        // method does not refill the queue.
        Character_Base temp = PoolQueue_character.Dequeue();
        if (temp==null)
        {
            Debug.Log("miss");
            return null;
        }

        temp.transform.parent = null;
        temp.gameObject.SetActive(true);
        return temp;
    }
    public GameObject GetObj() {
        GameObject temp= PoolQueue.Dequeue();
        if (temp == null)
        {
            Debug.Log("miss");
            return null;
        }
        // Refill rule: when fewer than two objects remain after taking one, two clones of the
        // taken object are pushed. For example, a queue of 1 drops to 0 and then gains 2, and the
        // caller receives the original.
        if (PoolQueue.Count < 2)
        {
            var name = temp.name;
            for (int i = 0; i < 2; i++)
            {
                // temp is still inactive at this point, so the clones start inactive too. PushObj
                // then parents them to the container.
                GameObject obj = GameObject.Instantiate(temp);
                obj.name = name;
                this.PushObj(obj);
            }
        }
        // Unparenting before activation returns the object to the scene root.
        temp.transform.parent = null;
        temp.SetActive(true);
        return temp;
    }

}
/// <summary>
/// 对象池的数据结构
/// </summary>
public class PoolData_Arrow
{
    public Queue<Bullet> PoolQueue_Bullet;
    public Queue<Arrow> PoolQueue_arrow;

    public GameObject PoolDataObj;

    public PoolData_Arrow(GameObject fatherObj, string name)
    {
        PoolQueue_arrow = new Queue<Arrow>();
        PoolQueue_Bullet = new Queue<Bullet>();

        PoolDataObj = new GameObject($"{name}");
        PoolDataObj.transform.parent = fatherObj.transform;
    }
    public void PushObj_Arrow(Arrow obj)
    {
        PoolQueue_arrow.Enqueue(obj);
        obj.transform.parent = PoolDataObj.transform;
        obj.gameObject.SetActive(false);
    }
    public Arrow GetObj_Arrow()
    {
        Arrow temp = PoolQueue_arrow.Dequeue();
        if (temp == null)
        {
            return null;
        }
        // Arrows refill the same way: when fewer than two remain, two clones are added.
        if (PoolQueue_arrow.Count < 2)
        {
            var name = temp.name;
            for (int i = 0; i < 2; i++)
            {
                Arrow obj = GameObject.Instantiate(temp);
                obj.name = name;
                this.PushObj_Arrow(obj);
            }
        }
        temp.transform.parent = null;
        temp.gameObject.SetActive(true);
        return temp;
    }
    public void PushObj_Bullet(Bullet obj)
    {
        PoolQueue_Bullet.Enqueue(obj);
        obj.transform.parent = PoolDataObj.transform;
        obj.gameObject.SetActive(false);
    }
    public Bullet GetObj_Bullet()
    {
        // Bullets are not refilled; an empty queue leads the manager to instantiate a new one.
        Bullet temp = PoolQueue_Bullet.Dequeue();
        if (temp == null)
        {
            return null;
        }
        temp.transform.parent = null;
        temp.gameObject.SetActive(true);
        return temp;
    }
}
