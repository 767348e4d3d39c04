/*
 * Builds a flat triangulated grid with every odd row shifted sideways and gives each vertex its
 * own random sine wave. Each MyUpdate call snaps the mesh to the world grid under the object's
 * position and rewrites the vertex heights to animate the water. Create is the only place the
 * arrays and spacing fields are filled, so instances must come from it. Nothing here calls
 * MyUpdate, so another script must call it every frame. Create also adds an invisible hazard
 * collider plane and four large horizon planes.
 */
using UnityEngine;
using System.Collections.Generic;

public class MakeTerrainLowPolyOcean : MonoBehaviour {

	public float AmplitudeAttenuation = 1.0f;  // Allow for globally adjusting the wave height
	
	
	private Mesh mesh;
	
	private WaterPhasor[] waterPhasors;
	private Vector3[] originalVertexPositions;
	/// <summary>
	/// Indexed by local vertex, not by the shifting phasor index, so the fade stays fixed to the
	/// mesh edges while the waves slide across the mesh.
	/// </summary>
	private float[] amplitudeFalloffTable; // Allows for fading the waves far away from the center - hides a lot of weird math artifacts and nulling-out the far away waves keeps the game sensible
	
	// The following four arrays are for two different display modes - one raw triangulated geometry, and one where each triangle has it's vertices being duplicated enough to have dedicated normals to each triangle.
	// This is like "smooth normals" vs "flat normals", and since we have control of the geometry, faked ambient occlusion looks pretty cool for the subtleties of water waves.
	private Vector3[] verticesForSmoothed;
	private Vector3[] verticesForSharp;
	
	private Vector2[] uvsForSmoothed;
	private Vector2[] uvsForSharp;
	
	private int[] trianglesForSmoothed;
	private int[] trianglesForSharp;
	
	/// <summary>
	/// Entry k is the smooth-array index that sharp vertex k copies on every update.
	/// </summary>
	private List<int> sharpToSmoothLookup;  // used to reproduce proper sibling vertex lookup in the sharp array

	
	//We need to recalculate some constants for updating zero point calculations once this object is generated.
	private float XSpacing;
	private float ZSpacing;
	private int AcrossTwice;
	
	
	
	public bool DisplaySharpFaces = false;

	// Use this for initialization - this one is kinda a factory method, and returns itself with the generated contents attached.
	public static MakeTerrainLowPolyOcean Create(int size, float edgelen) {
		MakeTerrainLowPolyOcean mtlpo = new GameObject("MakeTerrainLowPolyOcean.Create();").AddComponent<MakeTerrainLowPolyOcean>();
	
		
		
		// results in full size cube, 2D array
		int x = size;
		int y = size; // dimensions of the mesh
		
		List<Vector3> globVerts = new List<Vector3>();
		List<int> globTris = new List<int>(); // tri 0 is "above" if equivalent square is drawn across from "southwest" to "northeast"
		
		
		float unitEdge = Mathf.Sqrt(0.75f);
		mtlpo.XSpacing = edgelen;
		mtlpo.ZSpacing = edgelen * unitEdge * 2.0f;
		mtlpo.AcrossTwice = x * 2;
		// Vertices are added row by row, so vertex (i, j) sits at index j*size + i, and the
		// triangle indices below depend on that order.
		for(int j=0; j<y; j++) {
			for(int i=0; i<x; i++) {
				Vector3 thisVert = new Vector3(edgelen*(i-y*0.5f),0,edgelen*(j-x*0.5f)*unitEdge);
				if((j&1)!=0) {
					thisVert += Vector3.right * 0.5f;
				}
				globVerts.Add(thisVert);
			
				
				// From the second row and column on, each new vertex closes a quad with ind-1 and
				// the two vertices one row back (ind-x, ind-x-1).
				if(i>0 && j>0) {
					int ind = globVerts.Count-1;
					
					// Even rows split the quad from ind to ind-x-1, while the offset odd rows
					// split it from ind-x to ind-1.
					if((j&1) == 0 ) {
					
						// bleft at ind
						// above at (ind-y)
						// bright at (ind-y)-1
					
						globTris.Add(ind);
						globTris.Add(ind-x);
						globTris.Add(ind-x - 1);
					
						// bleft
						// aleft
						//aright
					
						globTris.Add(ind);
						globTris.Add(ind-x - 1);
						globTris.Add(ind -1);		
					} else {
					
					// bright at ind
					// above at ind-y
					// aleft at ind-y-1
					globTris.Add(ind);
						globTris.Add(ind-x);
						globTris.Add(ind-1);
					
						// bleft at ind-1
						// aleft at ind-y-1
						//bright at ind-y
					
						globTris.Add(ind-1);
						globTris.Add(ind-x);
						globTris.Add(ind-x - 1);
						
						
					}
					
					
				}
			}
		}
		
		
		GameObject newContainer = new GameObject("ActiveGeometry");
		newContainer.transform.parent = mtlpo.transform;
		newContainer.transform.localPosition = Vector3.zero;
		mtlpo.verticesForSmoothed = globVerts.ToArray();
		mtlpo.trianglesForSmoothed = globTris.ToArray();
		mtlpo.uvsForSmoothed = new Vector2[globVerts.Count];
		
	MeshFilter mf = newContainer.AddComponent<MeshFilter>();
		
		
		
		MeshRenderer mr = newContainer.AddComponent<MeshRenderer>();
		
		
		
		
		
		
		
		// The mesh is still empty here; vertices and triangles are first written by
		// UpdateWaterPhasorsToGeometry.
		mf.mesh.RecalculateNormals();
		
		mtlpo.mesh = mf.mesh;
		
		// We rearrange on the fly when we don't smooth the normals.  This is because for lightning effects, it looks better to control each vertex individually, rather than just control it's normal.
		mtlpo.originalVertexPositions = globVerts.ToArray();
		
		
		
		// Produce the "sharp" system, where we reproduce vertices as needed for having dedicated faces for each triangle.
		List<Vector3> nextGlobVerts = new List<Vector3>();
		int[] nextGlobTris = new int[mtlpo.trianglesForSmoothed.Length];
		
		mtlpo.sharpToSmoothLookup = new List<int>(); // the reproduced vertices will stand for whatever original indexed position, giving us a sibling index if we want to work back.
		
		// Every triangle corner gets its own vertex, so there is no vertex reuse in the sharp arrays.
		for(int i=0; i<mtlpo.trianglesForSmoothed.Length; i++) {
			mtlpo.sharpToSmoothLookup.Add(mtlpo.trianglesForSmoothed[i]);
			
			// Vertex k is created for corner k, so the sharp triangle list is just 0, 1, 2, … and
			// the zero positions are overwritten on each update.
			nextGlobTris[i] = nextGlobVerts.Count;
			
			nextGlobVerts.Add(Vector3.zero);
		}
		
		mtlpo.verticesForSharp = nextGlobVerts.ToArray();
		mtlpo.trianglesForSharp = nextGlobTris;
		
		
		mtlpo.uvsForSharp = new Vector2[nextGlobVerts.Count];
		
		
		
		
		
		
		
		// Initialize our state array.  The wave amplitudes, periods, and phase.  A lookup table to avoid too many unique sqrt calcs, too - though if that starts to look slow, pop the sqrt and divide.
		mtlpo.waterPhasors = new WaterPhasor[mtlpo.originalVertexPositions.Length];

		mtlpo.amplitudeFalloffTable = new float[mtlpo.originalVertexPositions.Length];

		// The falloff table achieves the goal of having waves near the center, while not having any out on the edges.  This masks the wave skew introduced by using a plane for the waterformation basis, whose components are being rotated through basic trig.
		// Incidentally, this *could* be used to allow for a rough mountain terrain, since the water would fade to the ground at some max distance.
		float falloffInner = size * edgelen * 0.3f * unitEdge;
		float falloffMax = size * edgelen * 0.45f * unitEdge;


		// Amplitudes range from 0.1 to 0.2 edge lengths, and maxiAmpl also sets how far below zero
		// the horizon planes sit.
		float miniAmpl = 0.1f * edgelen;
		float maxiAmpl = miniAmpl * 2;
		for(int i=0; i<mtlpo.originalVertexPositions.Length; i++) {
			mtlpo.waterPhasors[i] = new WaterPhasor();
			// The rate is in radians per second, giving periods of about 0.9 to 1.26 s, and the
			// random phase puts neighbours out of step.
			mtlpo.waterPhasors[i].rate = Random.Range(5.0f, 7.0f);
			mtlpo.waterPhasors[i].amplitude = Random.Range(miniAmpl, maxiAmpl);
			mtlpo.waterPhasors[i].phase = Random.Range(0.0f, Mathf.PI * 2.0f);
			
			float dist = Vector3.Distance(Vector3.zero, mtlpo.originalVertexPositions[i]);
			// Full height applies inside falloffInner, none past falloffMax, with a linear fade
			// between. For size 10 and edgelen 1, inner ≈ 2.60 and max ≈ 3.90, so a vertex at 3.25
			// gets about 0.5.
			if(dist<falloffInner) {
				mtlpo.amplitudeFalloffTable[i] = 1.0f;
			} else if(dist>falloffMax) {
				mtlpo.amplitudeFalloffTable[i] = 0.0f;
			} else {
				mtlpo.amplitudeFalloffTable[i] = 1.0f - (dist-falloffInner)/(falloffMax-falloffInner);
			}
			
			
		}
		
		
		
		
		
		Color waterColor = new Color(0.4f, 1.0f, 0.8f);
		
		newContainer.renderer.material.color = waterColor;
		
		// Container for the triggering box..
		GameObject colliderPlane = GameObject.CreatePrimitive(PrimitiveType.Plane);
		colliderPlane.name = "ColliderPlane";
		colliderPlane.transform.parent = mtlpo.transform;
		colliderPlane.transform.localPosition = Vector3.zero;
		// The plane keeps its collider but loses its renderer, so it is invisible yet still
		// collides.
		Destroy(colliderPlane.renderer);
		
		colliderPlane.tag = "DeadlyLava";
		// A plane primitive is 10 units wide at scale 1, so this makes it 5*size units along x and
		// about 4.33*size along z.
		colliderPlane.transform.localScale = new Vector3(x/10.0f,1,y*unitEdge/10.0f)*5.0f;
		
		// Create infinite horizon
		float reasonableScale = 50 * edgelen;
		
		
		// The tables give directions (0,-1), (1,0), (0,1), (-1,0) in x,z, and each plane sits ref1
		// along direction i and ref2 along the next one. With h = reasonableScale*5 and m =
		// 0.15*size*ZSpacing, plane 0 spans x from -m to 2h-m and z from -2h-m to -m. The four
		// planes therefore ring an open square of half-width m.
		for(int i=0; i<4; i++) {
			int second = (i+1)&3;
			int[] placementTableX = new int[]{ 0, 1, 0, -1 };
			int[] placementTableZ = new int[]{ -1, 0, 1, 0 };
			
			float ref1 = reasonableScale*5 + mtlpo.ZSpacing * size * 0.15f;
			float ref2 = reasonableScale*5 - mtlpo.ZSpacing * size * 0.15f;
			
			Vector3 cpos = new Vector3(ref1 * placementTableX[i], 0, ref1 * placementTableZ[i] ) + new Vector3(ref2 * placementTableX[second], 0, ref2 * placementTableZ[second]) + Vector3.down * maxiAmpl;
			GameObject farPlane = GameObject.CreatePrimitive(PrimitiveType.Plane);
			farPlane.name = "FarPlane";
			farPlane.transform.localScale = Vector3.one * reasonableScale;
			farPlane.transform.parent = mtlpo.transform;
			farPlane.transform.localPosition = cpos;
		
			farPlane.renderer.material.color = waterColor;
	}
		
		return mtlpo;
	}
	
	
	
	
	
	private struct WaterPhasor {		// this guy may be used later to tailor amplitude for given time...  Would have to recalculate it every time we update radians, of course.
		public float amplitude, phase, rate;
	}


	/* Computes the fractional offset of this object against the grid spacing, and which
	 * phasor maps onto the first vertex, so the waves stay put in the world while the mesh follows.
	 */
	private void UpdateZeroPoint() {
		
		// The (int) cast truncates toward zero, matching the sign of the % remainder below.
		int emulatedTransformedInitialPositionX = (int)(transform.position.x / XSpacing);
		int emulatedTransformedInitialPositionZ = (int)(transform.position.z / ZSpacing);
		
		// The mesh is shifted back by the remainder so vertices land on world grid points. For
		// example, x = 7.5 with spacing 2 gives 3 steps and -1.5, which places the mesh origin at
		// x = 6.
		currFractX = -(transform.position.x % XSpacing);
		currFractZ = -(transform.position.z % ZSpacing);
		
		
		int numverts = originalVertexPositions.Length;
		// Each x step moves one vertex and each z step moves two rows. C# % can be negative, so
		// numverts is added, e.g. -3 with 100 vertices gives 97.
		waterPhasorZero = (emulatedTransformedInitialPositionX + emulatedTransformedInitialPositionZ * AcrossTwice) % numverts;
		waterPhasorZero += numverts; // to ensure nonNegative results from the procedure
	}
	
	private void UpdateWaterPhasorsToGeometry() {
		
		int numverts = originalVertexPositions.Length;
		// Phasors that leave one edge wrap in at the other, where the falloff keeps them flat.
		for(int i=0; i<numverts; i++) {
			// WaterPhasor is a struct, so the entry must be written back after advancing or the
			// phase would never change.
			WaterPhasor phasor = waterPhasors[(i+waterPhasorZero) % numverts];
			phasor.phase += phasor.rate* Time.deltaTime;
			waterPhasors[(i+waterPhasorZero) % numverts] = phasor;
			
			
			verticesForSmoothed[i] = originalVertexPositions[i] + new Vector3(currFractX, Mathf.Sin(phasor.phase) * phasor.amplitude * amplitudeFalloffTable[i]*AmplitudeAttenuation, currFractZ);
		}
		
		if(DisplaySharpFaces) {

			for(int i=0; i<verticesForSharp.Length; i++) {
				verticesForSharp[i] = verticesForSmoothed[sharpToSmoothLookup[i]];
			}
			
			// If the vertex count is different, we have to cross-check and thwart the Mesh.Vertices's self-checking.
			if(verticesForSharp.Length != mesh.vertices.Length) {
				mesh.triangles = new int[0];
			}
			mesh.vertices = verticesForSharp;
			mesh.triangles = trianglesForSharp;
			mesh.uv = uvsForSharp;
			
		} else {
			
			if(verticesForSmoothed.Length != mesh.vertices.Length) {
				mesh.triangles = new int[0];
			}
			mesh.vertices = verticesForSmoothed;
			mesh.triangles = trianglesForSmoothed;
			mesh.uv = uvsForSmoothed;
		}
		
		// The bounds must follow the new heights, or culling would use the old box.
		mesh.RecalculateBounds();
		mesh.RecalculateNormals();
		
		
	}
	
	private float currFractX;
	private float currFractZ;
	
	private int waterPhasorZero;
	
	/// <summary>
	/// The zero point must be computed first, so that the geometry uses this frame's offset and
	/// phasor mapping.
	/// </summary>
	public void MyUpdate() {
		UpdateZeroPoint();
		UpdateWaterPhasorsToGeometry();
	}
	
}
