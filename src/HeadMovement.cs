/*
 * Gives an object a slow random sway. Start builds 15 random rotation steps of at most 0.3 per
 * axis and appends their negations. Every 3 to 5 seconds reRandom moves one entry along the list,
 * walking to the end and then back. Each frame Update runs the MainMovement hook, then adds the
 * current entry times sp to the local Euler angles.
 */
using UnityEngine;
using System.Collections;

public class HeadMovement : MonoBehaviour {
    public Vector3 firstPosition;
    public Vector3 firstRotation;
    private ArrayList lstMovimentos;
    private int indice;
    private float sp = 0.01f;
    private bool subindoIndice = true;

    // Use this for initialization
    void Start() {
        firstPosition = gameObject.transform.localPosition;
        firstRotation = gameObject.transform.localEulerAngles;
        lstMovimentos = new ArrayList();


        for (int i = 0; i < 15; i++) {
            Vector3 movimento = Vector3.zero;
            movimento.x = Random.Range(-30, 30) / 100.0f;
            movimento.y = Random.Range(-30, 30) / 100.0f;
            movimento.z = Random.Range(-30, 30) / 100.0f;
            lstMovimentos.Add(movimento);
        }

        // The mirrored second half makes the whole list sum to zero.
        for (int i = 0; i < 15; i++) {
            Vector3 resultado = (Vector3)lstMovimentos[i];
            resultado.x = resultado.x * -1;
            resultado.y = resultado.y * -1;
            resultado.z = resultado.z * -1;
            lstMovimentos.Add(resultado);
        }
        indice = 0;
        Invoke("reRandom", Random.Range(3, 6));


    }

    // Update is called once per frame
    void Update() {
        MainMovement();
        Vector3 mov = (Vector3)lstMovimentos[indice];
        gameObject.transform.localEulerAngles = new Vector3(gameObject.transform.localEulerAngles.x + ((sp) * mov.x), gameObject.transform.localEulerAngles.y + ((sp) * mov.y), gameObject.transform.localEulerAngles.z + ((sp) * mov.z));
    }

    void reRandom() {
        if (subindoIndice) {
            // At each end the index holds for one call while the direction flips. From 29 the next
            // call stays at 29, and the one after goes to 28.
            subindoIndice = indice + 1 >= lstMovimentos.Count ? false : subindoIndice;
            indice = indice + 1 >= lstMovimentos.Count ? indice : indice + 1;
        } else {
            subindoIndice = indice - 1 < 0 ? true : subindoIndice;
            indice = indice - 1 < 0 ? 0 : indice - 1;
        }

        Invoke("reRandom", Random.Range(3, 6));
    }

    protected virtual void MainMovement() {

    }

    protected virtual void InitMovement() {

    }
}
