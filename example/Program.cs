// Usage: dotnet run --project example -- data.xml stylesheet.xsl output.pdf
// The stylesheet turns the data into XSL-FO, which is rendered to the output PDF.
using System;
using System.IO;
using MyComponent;

string fo = DocumentGenerator.TransformXML(File.ReadAllText(args[0]), File.ReadAllText(args[1]));
sbyte[] pdf = DocumentGenerator.GeneratePDF(fo);
File.WriteAllBytes(args[2], (byte[])(Array)pdf);
