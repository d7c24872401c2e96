using UnityEngine;

//Clase global. Conserva el valor de las variables independientemente de las instancias que haya de la clase.

public static class globalVariables{
	/// <summary>
	/// Static fields keep their values across scene loads for the whole run; vida is raised only up
	/// to vidaMaxima.
	/// </summary>
	public static int vida = 3;
	public static int vidaMaxima = 4;
	public static int rupias = 0;
	public static bool masterSwordEnabled = false;
	public static bool llaveDeLaEscena = false;

	//booleano gamepad
	public static bool useGamePad = true;
	public static bool useMusic = true;
	public static bool camFixToPlayer = true;
	public static bool camLookAtPlayer = false;

    //valores axis
    public static int axis_1_x_Selected = 1;
    public static int axis_1_y_Selected = 2;
    public static int axis_2_x_Selected = 3;
    public static int axis_2_y_Selected = 5;

    //valores Buttons
    public static int button_attack_Selected = 1;
    public static int button_jump_Selected = 0;
    public static int button_L_Selected = 4;
    public static int button_R_Selected = 5;
    public static int button_pause_Selected = 7;

}
