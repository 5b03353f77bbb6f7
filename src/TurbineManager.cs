using UnityEngine;

public class TurbineManager : MonoBehaviour  {
	
	public Vector3 axis = new Vector3(0,0,1);
	
     Vector3 rotation; 
     
     public bool on = true;
     
     public TGEnginesManager engineManager;//referencia do script TGEnginesManager..

     private AirplaneController airplaneController;//referencia do script AirplaneController..

     public AudioSource turningOff;
     public AudioSource starter;
     
     private float percentPower = 0;
     private float percentPowerNext = 0;
     	
	public int idTurbine;
	
	public JetEngineParticleSystem jetEngine;
	private AircraftInfo aircraftInfo;	
	private bool UseHelice;
	
	void Start()
	{
		rotation=new Vector3(0,0,0);
	    airplaneController=engineManager.gameObject.GetComponent<AirplaneController>();//resgatando o script do componente e acessando as variaveis do airframe..
        
        aircraftInfo=airplaneController.GetComponent<AircraftInfo>();
		if(aircraftInfo.aircraftType==AircraftBuilder.AircraftPadrao.WW1 || aircraftInfo.aircraftType==AircraftBuilder.AircraftPadrao.WW2)
		{
			UseHelice=true;
		}
		else
		{
			UseHelice=false;
		}        
	}
	
	 void FixedUpdate()
	{
		//rotation=helice rotativel do aviao	
		float actAxisMoveZ = airplaneController.throttle; //recuperando a variavel moveZ do airframeController - Throttle

        percentPowerNext = on ? actAxisMoveZ : 0; 
        percentPowerNext=percentPowerNext>1 ? 1 : percentPowerNext;
		//Se a Engine esta ligada - Recebe uma potencia de 10 - 10% - Caso contrario 0% .....
		//Utilizando a variavel para alterar a velocidade da Hélice.
		float minPower =on ? 0.1f : 0; 
       
        //Fixando a Hélice para girar sempre a mesma velocidade...
		float helizVel=30;
		
        //controlando a alteração da velocidade da Hélice...
		float deltaV = (!on && percentPower < 0.1f ? 0.02f : 0.2f) * Time.deltaTime;
		
        //Verificando se a variavel percentPower é menor que o percent de entrada... Se for ela adiciona o valor de deltaV
        //Caso ela seja maior o sinal da soma deixar de ser positivo, ficando negativo... Deste medo a soma do delta 
        //subtrai o valor de DeltaV
        percentPower += percentPower < percentPowerNext ? deltaV : -deltaV;
		
        //Abs: Retorna o valor absoluto de f...
        //Verifica se o valor absoluto da subtração da percentPower pela percentPowerNext é menor que Delta V Repetido 2 Vezes...
        //Se o percentPower for equivalente delta V ele recebe o valor de percentPowerNext, senão ele mantém o seu valor atual.        
		percentPower=Mathf.Abs(percentPower - percentPowerNext)<deltaV * 2 ? percentPowerNext : percentPower;
		
       //Verifica se o percentPower em algum momento atingiu o valor minimo da potencia da engine (10).
       //Se for menor ou igual mantém o percentPower no valor minimo, senão ele recebe o seu valor atual….  
		percentPower=percentPower<=minPower ? minPower : percentPower;
		
       //Aplicando o valor da helizVel (Velocidade da hélice) modificada no eixo Z - Seu eixo de Movimento...
       //...por meios da percentagem Gerada e inserida em percentPower... 
		rotation.x=helizVel*percentPower;
        rotation.y=helizVel*percentPower;
        rotation.z=helizVel*percentPower;
		
        //Configurando a rotação do objeto de acordo com os eixos do axis: x,y,z...
        rotation.x*= axis.x;
        rotation.y*= axis.y;
        rotation.z*= axis.z;
		
        //API-Unity: Applies a rotation of eulerAngles.z degrees around the z-axis, eulerAngles.x degrees around the x-axis
        //and eulerAngles.y degrees around the y-axis (in that order).
		//gira o transform da turbina pelo valor de rotation na direção do objeto, dependendo do referencial

		if(UseHelice)
		{
			transform.Rotate (rotation);
		}
		if(jetEngine!=null)
		{
			 float pwrJet= actAxisMoveZ <= minPower ? minPower : actAxisMoveZ;
			 jetEngine.updateJetEngine(pwrJet,on);
		}
		
	}
	
}
