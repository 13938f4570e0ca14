// Part of the stand-in for Revit's API: extensible storage (schemas registered in the session, entities kept on elements).
using System;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB.ExtensibleStorage
{
    public enum AccessLevel { Public, Vendor, Application }

    public class Field
    {
        internal Field(Schema schema, string name, Type valueType) { Schema = schema; FieldName = name; ValueType = valueType; }
        public Schema Schema { get; }
        public string FieldName { get; }
        public Type ValueType { get; }
    }

    public class FieldBuilder
    {
        internal FieldBuilder(string name, Type type) { Name = name; Type = type; }
        internal string Name { get; }
        internal Type Type { get; }
    }

    public class Schema
    {
        static readonly List<Schema> registered = new List<Schema>();
        readonly List<Field> fields = new List<Field>();

        internal Schema(Guid guid, string name, IEnumerable<FieldBuilder> builders)
        {
            GUID = guid;
            SchemaName = name;
            fields.AddRange(builders.Select(b => new Field(this, b.Name, b.Type)));
        }

        public Guid GUID { get; }
        public string SchemaName { get; }
        public Field GetField(string fieldName) => fields.FirstOrDefault(f => f.FieldName == fieldName);
        public IList<Field> ListFields() => fields.ToList();

        public static IList<Schema> ListSchemas() { lock (registered) return registered.ToList(); }
        public static Schema Lookup(Guid guid) { lock (registered) return registered.FirstOrDefault(s => s.GUID == guid); }

        internal static Schema Register(Schema schema)
        {
            lock (registered)
            {
                if (registered.Any(s => s.GUID == schema.GUID))
                    throw new Exceptions.InvalidOperationException("A schema with this GUID already exists.");
                registered.Add(schema);
            }
            return schema;
        }
    }

    public class SchemaBuilder
    {
        readonly Guid guid;
        readonly List<FieldBuilder> fields = new List<FieldBuilder>();
        string name = "";

        public SchemaBuilder(Guid guid) { this.guid = guid; }

        /// <summary>
        /// Both access-level setters ignore their argument and just return the builder for
        /// chaining, so this stub enforces no read or write restriction, unlike Revit.
        /// </summary>
        public SchemaBuilder SetReadAccessLevel(AccessLevel readAccessLevel) => this;
        public SchemaBuilder SetWriteAccessLevel(AccessLevel writeAccessLevel) => this;
        public SchemaBuilder SetSchemaName(string schemaName) { name = schemaName; return this; }

        /// <summary>
        /// Any field type is accepted here, whereas Revit throws for types that extensible storage
        /// does not support.
        /// </summary>
        public FieldBuilder AddSimpleField(string fieldName, Type fieldType)
        {
            var f = new FieldBuilder(fieldName, fieldType);
            fields.Add(f);
            return f;
        }

        public Schema Finish() => Schema.Register(new Schema(guid, name, fields));
    }

    /// <summary>Values of a schema's fields, stored on an element by Element.SetEntity.</summary>
    public class Entity
    {
        internal readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public Entity() { }
        public Entity(Schema schema) { Schema = schema; }
        internal Entity(Entity other) { Schema = other.Schema; foreach (var kv in other.values) values[kv.Key] = kv.Value; }

        public Schema Schema { get; }
        public bool IsValid() => Schema != null;

        public void Set<FieldType>(Field field, FieldType value) => Set(field.FieldName, value);

        /// <summary>
        /// This stub does not compare FieldType with the field's ValueType, so a mismatched value
        /// is stored and fails only at the cast in Get. Revit rejects such a Set.
        /// </summary>
        public void Set<FieldType>(string fieldName, FieldType value)
        {
            if (Schema?.GetField(fieldName) == null) throw new Exceptions.ArgumentException("The field " + fieldName + " is not in the entity's schema.");
            values[fieldName] = value;
        }

        public FieldType Get<FieldType>(Field field) => Get<FieldType>(field.FieldName);

        public FieldType Get<FieldType>(string fieldName)
        {
            if (Schema?.GetField(fieldName) == null) throw new Exceptions.ArgumentException("The field " + fieldName + " is not in the entity's schema.");
            object v;
            return values.TryGetValue(fieldName, out v) ? (FieldType)v : default(FieldType);
        }
    }
}

namespace Autodesk.Revit.DB
{
    using Autodesk.Revit.DB.ExtensibleStorage;

    public partial class Element
    {
        Dictionary<Guid, Entity> entities = new Dictionary<Guid, Entity>();

        public void SetEntity(Entity entity)
        {
            document?.CheckModifiable();
            if (!entity.IsValid()) throw new Exceptions.ArgumentException("The entity is not valid.");
            entities[entity.Schema.GUID] = new Entity(entity);
        }

        public Entity GetEntity(Schema schema)
        {
            Entity e;
            return entities.TryGetValue(schema.GUID, out e) ? new Entity(e) : new Entity();
        }

        public IList<Guid> GetEntitySchemaGuids() => entities.Keys.ToList();

        /// <summary>State beyond parameters (entities; a view's overrides) for a transaction to roll back to.</summary>
        internal virtual object SaveExtra() => new Dictionary<Guid, Entity>(entities);
        internal virtual void RestoreExtra(object state) => entities = new Dictionary<Guid, Entity>((Dictionary<Guid, Entity>)state);
    }
}
