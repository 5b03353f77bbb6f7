using UnityEngine;


public class ManouverTextManager : MonoBehaviour
{
	TextMesh meshTexto;
	GameCamera gameCamera;

	void Start ()
	{
		meshTexto = GetComponent<TextMesh> ();

		gameCamera = FindObjectOfType<GameCamera> ();

		InvokeRepeating ("EraseFromSky", 3, .1f);
	}

	//função chamada para setar o texto do textMesh que está no preffab
	public void setTexto (string texto)
	{
		if (meshTexto == null) {
			meshTexto = GetComponent<TextMesh> ();
			gameCamera = FindObjectOfType<GameCamera> ();
		}
		meshTexto.text = texto;

		//atualiza a posição
		transform.LookAt (gameCamera.transform);
		transform.Rotate (0, 180, 0);
	}

	void Update ()
	{

	}

	private void EraseFromSky ()
	{
		Color c = meshTexto.color;
		c.a -= 0.1f;
		meshTexto.color = c;
		
		if (c.a <= 0) {
			Destroy (gameObject);
		}
	}
}
