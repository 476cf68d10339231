/*
 * Assembly attributes of the plug-in: its internal view models and dispatcher are open to the
 * plug-in's tests.
 */
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Plugin.Tests")]
