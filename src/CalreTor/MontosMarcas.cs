/*
 * One catalog row: a brand, its product key, and the amount text offered for it.
 */
namespace CalreTor {
	public class MontosMarcas {
		public string Marca { get; set; }

		public string Clave { get; set; }

		public string Multiplicador { get; set; }
	}
}
