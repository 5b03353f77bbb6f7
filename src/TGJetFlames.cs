/*
 * Scales one jet flame from its engine's rate: engineRate is rate / 100, lifetime is 0.02 plus the
 * curve at engineRate, and emission is 30 times engineRate per second, so rate 50 gives 15.
 */
using UnityEngine;

public class TGjetFlames : MonoBehaviour  
{
    public int engineIndex;

    private float engineRate;
    private TGEnginesManager enginesManager;

    //REFERENCIA AO CONTROLLER ENGINE

    public ParticleSystem particle;

    public AnimationCurve emitCurve;


    void Start() 
    {
        // The manager is taken from the hierarchy root, and engineIndex must be a valid index into
        // its engines.
        enginesManager = transform.root.GetComponent<TGEnginesManager>();
        
    }
    
    void Update() 
    {
        //ENTÃO COM BASE NA ROTAÇÃO DO EIXO QUE DAS TURBINAS, QUANTO MAIS VELOZ A ROTAÇÃO MAIOR A FORÇA DO JATO AO MAIOR O SLIDER DOS 
        //ACELERADORES, ENTÃO CONFORME O SLIDER AUMENTA O EMISSION RATE E O LIFETIME DAS PARTICULAS SÃo REDUZIDO

        engineRate = enginesManager.engines[engineIndex].rate/100f;
        particle.SetStartLifetime(0.02f + emitCurve.Evaluate(engineRate));
        particle.SetEmissionRate(30f * engineRate);

    }

}
