// Calls of the MMS and mobile-paper pages (mmssend, mmsdraftadd, mmsdraftedit, mnsresourceadd, mnsresourceedit): the frames'
// sizes (mmsinfo) and added frames that their loaders write, the resources picked (importimg, importaud) into the frame whose
// field the user was last in (cur), and the size in bytes that they post.
var mmsinfo={};var cur=1;
document.addEventListener('focusin',function(e){var m=/\d+$/.exec(e.target.id);if(m)cur=+m[0];});
function UrlDecode(s){return new TextDecoder('gb2312').decode(new Uint8Array((s.replace(/\+/g,' ').match(/%..|[^%]/g)||[]).map(function(c){return c.length>1?parseInt(c.substr(1),16):c.charCodeAt(0);})));}
function addmms(){var f=document.getElementById('framenum');f.value=parseInt(f.value)+1;var m=document.getElementById('mblockalls');if(m)m.value=f.value;}
function showupload(type,id,url,size){document.getElementById((type=='img'?'img':'aud')+cur).value=url;mmsinfo[type+cur]=size;}
function val(id){var e=document.getElementById(id);return e?e.value:'';}
function bytes(){var t=0,n=+val('framenum');for(var i=1;i<=16;i++)if(i<=n||i==16)t+=val('txt'+i).length+(val('img'+i)?+mmsinfo['img'+i]||0:0)+(val('aud'+i)?+mmsinfo['aud'+i]||0:0);document.getElementById('hmmssize').value=t;document.getElementById('mmssize').value=t?Math.floor(t/1024)+1:0;}
