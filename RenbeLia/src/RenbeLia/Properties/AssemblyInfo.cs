/*
 * Assembly attributes of RenbeLia: its internal web support client is open to RenbeLia's tests.
 */
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("RenbeLia.Tests")]
