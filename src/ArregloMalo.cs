/*
 * Static flag that the intermediate scene sets before loading the loader.
 */
using UnityEngine;

public class ArregloMalo  {

    public static bool YA_EMPEZO= false;
}
