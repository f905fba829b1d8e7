using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Makes pooledAmount inactive copies of pooledObject at start, under one new parent, ready to be
/// shown later.
/// </summary>
public class NewObjectPooler : MonoBehaviour
{
    /// <summary>
    /// Static, so it holds the last pooler whose Awake ran; with several poolers in a scene, only
    /// that one is reachable here.
    /// </summary>
    public static NewObjectPooler current;
    // Sigleton for pooler for objects that will be instantiated
    // current - link to the content of this pooler class/script
    // from other scripts.
    // current != NewObjectPooler. !!!!
    // Calling [FromScript].current.SomeVoidScript, etc.
    // static variable shared by all instances.

    public GameObject pooledObject; // prefab for instantiate
    public int pooledAmount = 20; // amount of items for instantiate
    public GameObject parentObj; // Container for the instantiated GameObjects
    public GameObject[] pooledOBJS; // container for the instantiated objects.
    // For optimize resources. Objects are instantiated first and then are displayed, but can not de-instantiate
    // and optimize, because the memory for pooledAmount of objects are occupied.

    private void Awake()
    {
        // Set in Awake so other scripts can read current in their Start. The pool array itself is
        // only filled in this Start.
        current = this; // The reference of the current object/script of the current prefab
        // that's being instantiated.
    }

    private void Start()
    {
        // Any pooledOBJS assigned in the Inspector is replaced here. A pooledAmount of 0 gives an
        // empty pool; a negative one throws.
        pooledOBJS = new GameObject[pooledAmount];

        // This new empty object is created at the scene root and replaces any parentObj set in the
        // Inspector.
        parentObj = new GameObject();
        parentObj.name = "parentObj";

        // Create pooledAmount copys of this prefab.
        for (int i = 0; i < pooledAmount; i++)
        {
            pooledOBJS[i] = Instantiate(pooledObject);
            pooledOBJS[i].transform.parent = parentObj.transform;
            // Copies stay inactive until another script enables them.
            pooledOBJS[i].SetActive(false); // turn them OFF
        }
    }
}
