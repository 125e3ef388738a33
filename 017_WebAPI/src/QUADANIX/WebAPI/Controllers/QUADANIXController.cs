/*
 * Exposes the tags in DataRepository over HTTP. GET returns every tag, or one tag by its
 * "Task.Tag" name, as ReadPackage objects. PUT forwards a batch of WritePackage values to the
 * matching tags. Names are built the same way as the repository keys, so a Name from a GET can be
 * sent back to GET or PUT.
 */
using QUADANIX.WebAPI.Models;
using QUADANIX.WebAPI.Repository;
using System.Collections.Generic;
using System.Linq;
using System.Web.Http;

namespace QUADANIX.WebAPI.Controllers
{
    [Route("ApiDefault")]
    public class QUADANIXController : ApiController
    {
        [HttpGet]
        public IHttpActionResult Get()
        {
            var tagCollection = DataRepository.Instance.GetTagCollection();
            // Select is lazy, so each tag's value, status and timestamp are read when the response
            // is serialized.
            var readPackageCollection = tagCollection.Select((tag) =>
            {
                var taskName = tag.Task.Name;
                var tagName = tag.Name;
                return new ReadPackage()
                {
                    Name = $"{taskName}.{tagName}",
                    Value = tag.Value,
                    Status = tag.Status,
                    TimeStamp = tag.TimeStamp
                };
            });
            return Ok(readPackageCollection);
        }

        [HttpGet] 
        public IHttpActionResult Get(string name)
        {
            var tag = DataRepository.Instance.GetTag(name);
            if (tag == null)
                return NotFound();

            var taskName = tag.Task.Name;
            var tagName = tag.Name;
            var readPackage = new ReadPackage()
            {
                Name = $"{taskName}.{tagName}",
                Value = tag.Value,
                Status = tag.Status,
                TimeStamp = tag.TimeStamp
            };

            return Ok(readPackage);
        }

        [HttpPut]
        public IHttpActionResult Update(IEnumerable<WritePackage> writePackages)
        {
            foreach (var writePackage in writePackages)
            {
                // A null package gives a null name, which GetTag answers with null, so it ends as
                // 404 like an unknown name; packages before it have already been written.
                var tag = DataRepository.Instance.GetTag(writePackage?.Name);
                if (tag == null)
                    return NotFound();

                tag.ASynWrite(writePackage.ValueToWrite);
            }

            return Ok();
        }
    }
}
