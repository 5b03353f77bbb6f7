/*
 * Models a cube as 6 faces of 3×3 cells, where each cell starts out holding its face number. Start
 * logs each face row and then rotates all three columns, which cycles whole faces. The log is
 * written before the rotations, so it shows only the starting layout.
 */
using UnityEngine;

public class ArrumadorDeCubo : MonoBehaviour {

	// Use this for initialization

	int [,,] cubo = new int[6,3,3];
		
	void Start () {

		for(int i = 0; i < 6; i ++){
			for(int j = 0; j < 3; j ++){
				for(int k = 0; k < 3; k ++){
					cubo[i,j,k] = i;
				}
			}
		}
		for(int i = 0; i < 6; i ++){
			for(int j = 0; j < 3; j ++){
				Debug.Log (i + " :" +  cubo[i,j,0]+" "+ cubo[i,j,1]+" "+ cubo[i,j,2]);

			}
			Debug.Log ("");
		}

		// After these three calls, face 0 holds all 1s, face 1 holds 3s, face 3 holds 5s and face
		// 5 holds 0s; faces 2 and 4 are unchanged.
		moverFaceColunaParaCima(0);
		moverFaceColunaParaCima(1);
		moverFaceColunaParaCima(2);
		
	}

	/// <summary>
	/// Cycles row i through faces 1←4←5←0←1, saving face 1's row first so it can be written into
	/// face 0 last.
	/// </summary>
	void moverFaceLinhaParaDireita(int i){
		int azF = cubo[1,i,0];
		int amF = cubo[1,i,1];
		int dmF = cubo[1,i,2];

		cubo[1,i,0] = cubo[4,i,0];
		cubo[1,i,1] = cubo[4,i,1];
		cubo[1,i,2] = cubo[4,i,2];

		cubo[4,i,0] = cubo[5,i,0];
		cubo[4,i,1] = cubo[5,i,1];
		cubo[4,i,2] = cubo[5,i,2];

		cubo[5,i,0] = cubo[0,i,0];
		cubo[5,i,1] = cubo[0,i,1];
		cubo[5,i,2] = cubo[0,i,2];

		cubo[0,i,0] = azF;
		cubo[0,i,1] = amF;
		cubo[0,i,2] = dmF;
	}
	/// <summary>
	/// Cycles column j through faces 1←3←5←0←1, using the three saved cells to close the loop.
	/// </summary>
	void moverFaceColunaParaCima(int j){
		int azF = cubo[1,0,j];
		int amF = cubo[1,1,j];
		int dmF = cubo[1,2,j];

		cubo[1,0,j] = cubo[3,0,j];
		cubo[1,1,j] = cubo[3,1,j];
		cubo[1,2,j] = cubo[3,2,j];

		cubo[3,0,j] = cubo[5,0,j];
		cubo[3,1,j] = cubo[5,1,j];
		cubo[3,2,j] = cubo[5,2,j];

		cubo[5,0,j] = cubo[0,0,j];
		cubo[5,1,j] = cubo[0,1,j];
		cubo[5,2,j] = cubo[0,2,j];

		cubo[0,0,j] = azF;
		cubo[0,1,j] = amF;
		cubo[0,2,j] = dmF;
	}


	// Update is called once per frame
	void Update () {
		
	}
}
