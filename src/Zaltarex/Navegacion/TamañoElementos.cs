/*
 * Size kinds for menu elements, cast from the stored Tamaño integer.
 */
namespace Zaltarex.Navegacion
{
	public enum TamañoElementos
	{
		Elemento1X1 = 1,
		Elemento2X1 = 2,
		Icono = 3
	}
}
