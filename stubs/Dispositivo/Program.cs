// The device's console: starts CalreTor's launcher activity, then reads one command a line from standard input and
// prints the screen after each. Options: --sdk N (Build.VERSION.SdkInt, 19 by default), --datos DIR (the app's data).
using System;
using System.IO;
using System.Reflection;
using Dispositivo;

string Opcion(string nombre, string predeterminado) => Array.IndexOf(args, nombre) is var i && i >= 0 ? args[i + 1] : predeterminado;

var telefono = new Telefono(Assembly.Load("CalreTor"), int.Parse(Opcion("--sdk", "19")), Path.GetFullPath(Opcion("--datos", ".dispositivo")));
Console.Write(telefono.Encender());
string linea;
while (!telefono.Apagado && (linea = Console.ReadLine()) != null && linea.Trim() != "salir")
{
    if (linea.Trim() == "")
        continue;
    Console.WriteLine("> " + linea.Trim());
    Console.Write(telefono.Ejecutar(linea));
}
