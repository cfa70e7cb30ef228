/*
 * Builds an environment in code instead of loading a prefab. It creates a root object under the
 * manager's environment transform, with a flat background plane and two identical scrolling
 * sections. Each section gets a box collider, a PrefabScroll that starts at z 31 and loops at z
 * -31, and cube markers placed from that collider's bounds along both long edges. The Enviro
 * component is added last, after every child exists, and is what the caller receives.
 */
using UnityEngine;
using System;

public static class EnviroBuilder
{
    public static Enviro GenerateEnviro()
    {
        // The suffix is the number of enviros already cached by the manager; this new one is not
        // added to that dictionary here.
        GameObject enviroGO = new GameObject("enviro_" + Game.EnviroM.Enviros.Count);
        GameObject backgroundGO = GameObject.CreatePrimitive(PrimitiveType.Plane);
        backgroundGO.name = "background";
        backgroundGO.tag = "Ground";
        GameObject section1 = new GameObject("section1");
        GameObject section2 = new GameObject("section2");

        // Passing false keeps default local values, so every child below is placed relative to the
        // manager's environment transform.
        enviroGO.transform.SetParent(Game.EnviroM.EnvironmentT, false);
        backgroundGO.transform.SetParent(enviroGO.transform, false);
		
        section1.transform.SetParent(enviroGO.transform, false);
        section2.transform.SetParent(enviroGO.transform, false);
		
        // The plane's mesh collider is replaced by a box collider with zero depth. The plane is
        // turned 90 degrees about x, so it lies in its parent's x-y plane instead of x-z.
        GameObject.Destroy(backgroundGO.GetComponent<MeshCollider>());
        backgroundGO.transform.localScale = new Vector3(11.98f, 22f, 1f);
        backgroundGO.transform.localEulerAngles = Vector3.right * 90f;
        backgroundGO.transform.localPosition = new Vector3(0f, -0.22f, 3.21f);
        BoxCollider backgroundCollider = backgroundGO.AddComponent<BoxCollider>();
        backgroundCollider.size = new Vector3(1f, 1f, 0f);
        BackgroundScroll backgroundScroll = backgroundGO.AddComponent<BackgroundScroll>();
        backgroundScroll.scrollSpeed = 0f;
		
        // Create sections
        BoxCollider sec1Collider = section1.AddComponent<BoxCollider>();
        BoxCollider sec2Collider = section2.AddComponent<BoxCollider>();
        sec1Collider.size = 
            sec2Collider.size = 
                new Vector3(7.6f, 1f, 31.09f);
        
        PrefabScroll sec1Scroll = section1.AddComponent<PrefabScroll>();
        PrefabScroll sec2Scroll = section2.AddComponent<PrefabScroll>();
        sec1Scroll.posStartZ = 
            sec2Scroll.posStartZ = 
                31f;
        sec1Scroll.posLoopZ =
            sec2Scroll.posLoopZ =
                -31f;
		
        //FloorBoundaries
        int cols = Mathf.RoundToInt(sec1Collider.size.z);
        for (int i = 0; i < cols; i++)
        {
            // Columns 0, 4, ..., 28 put a cube one unit inside the min x edge, and columns 2, 6,
            // ..., 30 put one inside the max x edge. Each section gets 16 cubes, alternating sides
            // every two units. If the bounds were centred at the origin, column 4 would land at
            // (-2.8, 0, -11.545).
            if (i % 4 == 0)
            {
                GameObject floorBound1 = GameObject.CreatePrimitive(PrimitiveType.Cube);
                floorBound1.transform.SetParent(section1.transform, false);
                floorBound1.transform.localPosition = new Vector3(
                    (sec1Collider.bounds.min.x) + 1,
                    0,
                    (sec1Collider.bounds.min.z) + i);

                GameObject floorBound2 = GameObject.CreatePrimitive(PrimitiveType.Cube);
                floorBound2.transform.SetParent(section2.transform, false);
                floorBound2.transform.localPosition = new Vector3(
                    (sec2Collider.bounds.min.x) + 1,
                    0,
                    (sec2Collider.bounds.min.z) + i);
            }

            if (i % 4 == 2)
            {
                GameObject floorBound1 = GameObject.CreatePrimitive(PrimitiveType.Cube);
                floorBound1.transform.SetParent(section2.transform, false);
                floorBound1.transform.localPosition = new Vector3(
                    (sec2Collider.bounds.max.x) - 1,
                    0,
                    (sec2Collider.bounds.min.z) + i);

                GameObject floorBound2 = GameObject.CreatePrimitive(PrimitiveType.Cube);
                floorBound2.transform.SetParent(section1.transform, false);
                floorBound2.transform.localPosition = new Vector3(
                    (sec1Collider.bounds.max.x) - 1,
                    0,
                    (sec1Collider.bounds.min.z) + i);
            }

        }
		
        return enviroGO.AddComponent<Enviro>();
    }
	
	
    public static GameObject CreateBreakableObject()
    {
        return new GameObject("spawner");
    }

}
