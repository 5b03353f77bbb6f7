/*
 * Shows an integer as a row of digit sprites. Start gathers the assigned Image slots, ones first,
 * into digitals, skipping any left unassigned. setNumber then writes the number's characters into
 * those slots from right to left. Non-negative values are padded with zeros to at least three
 * digits.
 */
using UnityEngine;
using UnityEngine.UI;

public class HUDDigital : MonoBehaviour {

	public Image imgNumero;
	public Image imgDezena;
	public Image imgCentena;
	public Image imgMilhar;
	public Image imgDezenaMilhar;
	public Image imgNegativo;

	/// <summary>
	/// Ordered from the least significant digit upward, with the minus-sign slot last. Its length
	/// equals the number of assigned Images.
	/// </summary>
	private Image[] digitals;

	public Sprite[] numbers;
	public Sprite negative;
	
	public int n;


	void Start () 
	{
		int size = 0;
		size = imgNumero == null ? size: size + 1;
		size = imgDezena == null ? size: size + 1;
		size = imgCentena == null ? size: size + 1;
		size = imgMilhar == null ? size: size + 1;
		size = imgDezenaMilhar == null ? size: size + 1;
		size = imgNegativo == null ? size: size + 1;

		digitals = new Image[size];
		int index = 0;
		if(imgNumero != null) {
			digitals[index ++] = imgNumero;
		}
		if(imgDezena != null) {
			digitals[index ++] = imgDezena;
		}
		if(imgCentena != null) {
			digitals[index ++] = imgCentena;
		}
		if(imgMilhar!= null) {
			digitals[index ++] = imgMilhar;
		}
		if(imgDezenaMilhar!= null) {
			digitals[index ++] = imgDezenaMilhar;
		}
		if(imgNegativo!= null) {
			digitals[index ++] = imgNegativo;
		}

		setNumber(n);
	}

	public void setNumber(int number) {
		// The value is stored even before Start, so Start can render it once digitals exists.
		n = number;

		if(digitals == null) {
			return;
		}

		string digits = ""+number;

		int size = digits.Length;

		for(int i=0; i<digitals.Length; i++) {
			if(i < size && digitals[i] != null) {
				// Reads the string from its end, so slot 0 gets the last character. For -5, slot 0
				// shows 5 and slot 1 shows the negative sprite.
				string digit = digits[size - i - 1]+"";

				digitals[i].enabled = true;
				if(digit == "-") {
					digitals[i].sprite = negative;
				}else {
					int indice = int.Parse(digit);
					digitals[i].sprite = numbers[indice];
				}

				digitals[i].SetNativeSize();
			}else {
				digitals[i].enabled = false;
			}
		}

		// These blocks pad with zeros: 0 shows "000", 7 shows "007", and 42 shows "042". They
		// expect at least three slots.
		if(number == 0) {
			for(int i=0; i<3; i++) {
				digitals[i].enabled = true;
				digitals[i].sprite = numbers[0];
				digitals[i].SetNativeSize();
			}
		}

		if(number < 10 && number  > 0) {
			for(int i=1; i<3; i++) {
				digitals[i].enabled = true;
				digitals[i].sprite = numbers[0];
				digitals[i].SetNativeSize();
			}
		}
		if(number < 100 && number  > 0) {
			for(int i=2; i<3; i++) {
				digitals[i].enabled = true;
				digitals[i].sprite = numbers[0];
				digitals[i].SetNativeSize();
			}
		}
	}
}
