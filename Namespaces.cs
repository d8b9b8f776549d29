// Namespaces that the files name only in a using directive and that hold no type of their own.
global using DrataTra;
global using DrataTraSpreadsheetApp;

namespace DrataTra
{
}

namespace DrataTraSpreadsheetApp
{
}

namespace VENetStream
{
}

namespace VegaClient.VENetStream
{
}

namespace TortaRo.Classes
{
}

namespace TortaRo.Controls
{
}

namespace ExporterLib
{
}
