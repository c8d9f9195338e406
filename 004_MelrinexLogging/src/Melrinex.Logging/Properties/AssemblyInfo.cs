using System.Data.Objects.DataClasses;

[assembly: EdmSchemaAttribute()]
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Melrinex.Tests")]
