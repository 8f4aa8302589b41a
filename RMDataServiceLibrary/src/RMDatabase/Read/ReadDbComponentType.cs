/*
 * Maps component types from the database context to ComponentTypeCoreModel, either every type used
 * by a repository's components and bundles or a single type by id. Each method opens its own
 * context and loads the entities inside the using block. It maps them after the context is
 * disposed, so the mapper reads only the scalar Id, Name and Code.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace RMDataServiceLibrary.RMDatabase.Read
{
    public class ReadDbComponentType
    {
        public List<RMDataStructure.ComponentTypeCoreModel> ReadAllComponentTypes(Guid repositoryId)
        {
            List<ComponentType> result;
            using (RM15DatabaseEntities ctx = DatabaseSetup.CreateContext())
            {
                // Two separate queries join the repository's components, and then its bundles, to
                // their types. Each query yields one type entry per component or bundle, so a type
                // shared by several of them appears several times in the combined list.
                List<ComponentType> comp_ctype =  ctx.Components.Where(comp => comp.Repository_Id == repositoryId).Join(ctx.ComponentTypes, comp => comp.ComponentType_Id, ctype=>ctype.Id, (comp, ctype) => ctype).ToList();
                List<ComponentType> bundle_ctype = ctx.Bundles.Where(bun => bun.Repository_Id == repositoryId).Join(ctx.ComponentTypes, bun => bun.ComponentType_Id, ctype => ctype.Id, (comp, ctype) => ctype).ToList();
                comp_ctype.AddRange(bundle_ctype);
                result = comp_ctype;
            }
            // Distinct runs in memory on the combined list of entity objects, using their
            // equality, before each remaining entry is mapped.
            return result.Distinct().Select(cat => MapDbComponentType2CoreModel(cat)).ToList();
        }

        public RMDataStructure.ComponentTypeCoreModel ReadSingleComponentType(Guid componentTypeId)
        {
            RMDataStructure.ComponentTypeCoreModel result = null;
            ComponentType type;
            using (RM15DatabaseEntities ctx = DatabaseSetup.CreateContext())
            {
                type = ctx.ComponentTypes.FirstOrDefault(cat => cat.Id == componentTypeId);
            }
            // An id with no matching row gives null rather than an empty model.
            if (type != null )
            {
                result = MapDbComponentType2CoreModel(type);
            }
            return result;
        }

        private RMDataStructure.ComponentTypeCoreModel MapDbComponentType2CoreModel(ComponentType componentType)
        {
            return new RMDataStructure.ComponentTypeCoreModel
            {
                Id = componentType.Id,
                Name = componentType.Name,
                Code = componentType.Code
            };
        }
    }
}
