// Replacement of the Zaltarex service: starts it on localhost (--puerto N, by default the port of strings.xml's
// perfilUsuario) and serves until it is stopped.
using System;
using System.Threading;
using ZaltarexServiceJS;

var puerto = Array.IndexOf(args, "--puerto") is var i && i >= 0 ? int.Parse(args[i + 1]) : Servicio.PuertoPredeterminado;
using var servicio = Servicio.Iniciar(puerto);
Console.WriteLine($"ZaltarexServiceJS en http://localhost:{puerto}");
Thread.Sleep(Timeout.Infinite);
