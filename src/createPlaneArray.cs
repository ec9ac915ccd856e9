/*
 * Builds a grid of xCount by yCount textured quads as children of this object, both in edit mode
 * and in play. Start first removes the quads listed in objects that are still parented here. It
 * then makes each quad from a unit mesh via creatGameObject and createGeo, places it on the grid,
 * scales it by objScale and gives it a BoxCollider. Each quad and its material go into objects and
 * planeMaterials at the same index. With middle set, the whole grid is then shifted so it is
 * centred on this object.
 */
using UnityEngine;

[ExecuteInEditMode]
public class createPlaneArray : MonoBehaviour {
    public float objScale = 32;//创建平面大小
    public float with;//显示宽度
    public float height;//显示高度
    public int xCount;//行数
    public int yCount;//列数
    public bool middle;//是否形成中空效果

    public Material[] planeMaterials;
    public GameObject[] objects;
    private float planeWith;
    private float planeheight;
    private float planeSize = 1;

	// Use this for initialization
	void Start () {
        // The pitch is the spacing plus objScale, and with keeps its Inspector value; with = 0 and
        // objScale = 32 gives a 32-unit pitch, so scaled planes just touch.
        planeWith = planeSize;
        planeheight = planeSize;
        float stepX = with + objScale;
        float stepY = height + objScale;
        if (objects != null)
        {
            foreach (GameObject old in objects)
            {
                // Only children of this object are destroyed. DestroyImmediate is used because the
                // component also runs in edit mode, where Destroy cannot be called.
                if (old != null && old.transform.parent == transform)
                    DestroyImmediate(old);
            }
        }
        // Counts below one become one, so the arrays below always hold at least one plane.
        if (xCount <= 0)
            xCount = 1;
        if (yCount <= 0)
            yCount = 1;

        objects = new GameObject[xCount * yCount];
        planeMaterials = new Material[xCount * yCount];

        //计算出第一个面片len为位置偏移量
        float len = planeWith / 2;//X轴水平偏移
        float len2 = planeheight / 2;//Y轴垂直偏移
        int tmp = 0;
        // Fills row by row, so tmp = j * xCount + i. Rows step down in Y from the top-left plane
        // at (0.5, 0.5).
        for (int j = 0; j < yCount; j++){
            for (int i = 0; i < xCount; i++){
                GameObject go = creatGameObject();
                go.transform.parent = gameObject.transform;
                go.transform.localPosition = new Vector3(len, len2, 0f);
                go.name = "plane" + tmp;
                objects[tmp] = go;
                planeMaterials[tmp] = go.renderer.material;
                len += stepX;//X轴每次递增with
                tmp += 1;
            }
            len = planeWith / 2;//X轴位置恢复起始位置
            len2 -= stepY;//每次Y轴位置递减height
        }

        //所有平面设置与父节点在一个层上，并且设置大小
        foreach (GameObject obj in objects)
        {
            obj.layer = gameObject.layer;
            obj.transform.localScale = new Vector3(objScale, objScale, 1f);
            obj.AddComponent<BoxCollider>();
        }

        //如果中空，这中间平面往外扩散
        if (middle)
        {
            // Example: xCount 3 and stepX 32 give X positions 0.5, 32.5 and 64.5, and setX = (64 +
            // 1) / 2 = 32.5, so they become -32, 0 and 32. yCount 2 and stepY 32 give rows 0.5 and
            // -31.5, and setY = -15.5, so they become 16 and -16.
            float setX = (stepX * (xCount - 1f) + planeWith) / 2f;
            float setY = (planeheight - stepY * (yCount - 1f)) / 2f;
            foreach (GameObject obj in objects)
            {
                // X is shifted left; Y is shifted by the vertical centre, since rows run
                // downward from the origin.
                obj.transform.localPosition = new Vector3(obj.transform.localPosition.x - setX, obj.transform.localPosition.y - setY, 0f);
            }
        }
	}

    //创建一个带MeshFilter和MeshRender的GameObject,返回该对象
    private GameObject creatGameObject()
    {
        GameObject go = new GameObject();
        Mesh me = createGeo(planeWith, planeheight);
        me.name = "xxx";
        MeshFilter mf = go.GetComponent<MeshFilter>();
        if (mf == null)
        {
            mf = go.AddComponent<MeshFilter>();
        }
        mf.mesh = me;
        MeshRenderer mr = go.GetComponent<MeshRenderer>();
        if (mr == null)
        {
            mr = go.AddComponent<MeshRenderer>();
        }
        // Each plane gets its own new material, so changing one plane's material leaves the others
        // as they are.
        mr.material = new Material(Shader.Find("Particles/Alpha Blended"));
        return go;
    }

    //创建一个平面的Mesh
    private Mesh createGeo(float with, float height)
    {
        Mesh me = new Mesh();

        //平面4个顶点
        Vector3[] vertices = new Vector3[4];
        // The quad is centred on the local origin. Start passes a 1 by 1 size, so the plane's real
        // size comes from the objScale it applies.
        float xHarf = with / 2f;
        float heightHarf = height / 2f;
        //平面的"Z"方向应该是背对着相机的，指向
        vertices[0] = new Vector3(xHarf, heightHarf, 0f);
        vertices[1] = new Vector3(-xHarf, heightHarf, 0f);
        vertices[2] = new Vector3(xHarf, -heightHarf, 0f);
        vertices[3] = new Vector3(-xHarf, -heightHarf, 0f);

        //构成面片的三角形顶点索引
        int[] tris = new int[6] { 2, 1, 0, 1, 2, 3 };

        me.vertices = vertices;
        me.triangles = tris;

        //构成UV信息
        Vector2[] uvs = new Vector2[4];
        // Each UV matches its vertex corner, so the texture maps once across the quad without
        // flipping.
        uvs[0] = new Vector2(1f, 1f);
        uvs[1] = new Vector2(0, 1f);
        uvs[2] = new Vector2(1f, 0);
        uvs[3] = new Vector2(0, 0);

        //构成法线信息
        Vector3[] normals = new Vector3[4];
        normals[0] = new Vector3(0, 0, -1f);
        normals[1] = new Vector3(0, 0, -1f);
        normals[2] = new Vector3(0, 0, -1f);
        normals[3] = new Vector3(0, 0, -1f);

        me.uv = uvs;
        me.normals = normals;

        return me;
    }
}
