/*
 * Serves tag data from the shared DataRepository over HTTP. One GET lists every repository tag,
 * another looks up a single tag by name, and a PUT writes values to named tags. Two POST actions
 * check a username and password and then return a token from TokenService. Reads are copied into
 * ReadPackage objects, and writes go straight to each tag's ASynWrite.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Http;
using WebAPI.Models;
using QUADANIX;
using iDriver;
using System.Net;
using WebAPI.Repository;
using WebAPI.Services;
using System.Net.Http;

namespace WebAPI.Controllers
{
    [RouteAttribute("ApiDefault")]
    public class QUADANIXController : ApiController
    {
        /// <summary>
        /// Each controller instance creates its own TokenService, and Login and ResetToken both
        /// check credentials through it before returning a token.
        /// </summary>
        private readonly TokenService _tokenService;

        public QUADANIXController()
        {
            _tokenService = new TokenService();
        }

        [HttpGet]
        public IHttpActionResult Get()
        {
            var address = Request.GetOwinContext().Request.RemoteIpAddress;
            // The date is read once, so every package in this response gets the same date prefix
            // even though Select runs lazily when Ok's content is serialized.
            var currentDate = DateTime.Today;
            // The repository lists advanced tags; each holds its tag in Itag.
            var tagCollection = DataRepository.Instance.GetTagCollection().Select(advanced => advanced.Itag);
            var readPackges = tagCollection.Select(tag =>
            {
                var taskName = tag.Task.Name;
                var tagName = tag.Name;
                // The name is qualified as task.tag, so a tag Temp in task Line1 becomes
                // Line1.Temp. The stored time stamp gets today's date in yyyy/MM/dd form and a
                // space in front of it.
                return new ReadPackage
                {
                    Name = $"{taskName}.{tagName}",
                    Value = tag.Value,
                    Status = tag.Status,
                    TimeStamp = currentDate.ToString("yyyy/MM/dd") + " " + tag.TimeStamp
                };
            });
            return Ok(readPackges);
        }

        [HttpGet]
        public IHttpActionResult Get(string name)
        {
            var tag = DataRepository.Instance.GetTag(name);
            if (tag == null)
                return NotFound();

            // Unlike the list action, this one passes the name and time stamp through as stored,
            // with no task prefix or date.
            var readPackge = new ReadPackage
            {
                Name = tag.Name,
                Value = tag.Value,
                Status = tag.Status,
                TimeStamp = tag.TimeStamp
            };
            return Ok(readPackge);
        }

        [HttpPut]
        public IHttpActionResult Update(IEnumerable<WritePackage> writePackages)
        {
            try
            {
                // Packages are written in order. The first unknown name ends the loop with 404,
                // and writes already issued for earlier packages are not undone.
                foreach (var writePackage in writePackages)
                {
                    var tag = DataRepository.Instance.GetTag(writePackage?.Name);
                    if(tag == null)
                        return NotFound();
                    tag.ASynWrite(writePackage.ValueToWrite);
                }

                return Content(HttpStatusCode.OK, new { Message = "Update value successfully" });
            }
            catch
            {
                // Any exception raised inside the try becomes 417 Expectation Failed, including a
                // null body, which makes foreach throw.
                return Content(HttpStatusCode.ExpectationFailed, new { Message = "Update value failed" });
            }
        }

        [HttpPost]
        public IHttpActionResult Login([FromBody] LoginRequest request)
        {
            if (_tokenService.ValidateCredentials(request.Username, request.Password))
            {
                var token = _tokenService.GetToken();
                return Ok(new { Token = token });
            }
            return Content(HttpStatusCode.Unauthorized, new { Message = "Username or password is incorrect" });
        }

        [HttpPost]
        public IHttpActionResult ResetToken([FromBody] LoginRequest request)
        {
            if (_tokenService.ValidateCredentials(request.Username, request.Password))
            {
                var token = _tokenService.ResetToken();
                return Ok(new { Token = token });
            }
            return Content(HttpStatusCode.Unauthorized, new { Message = "Username or password is incorrect" });
        }
    }

    public class LoginRequest
    {
        public string Username { get; set; }
        public string Password { get; set; }
    }
}
