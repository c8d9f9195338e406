using System.Data.Objects.DataClasses;

[assembly: EdmSchemaAttribute()]
